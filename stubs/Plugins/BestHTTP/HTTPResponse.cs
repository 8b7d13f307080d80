// Stand-in for the BestHTTP plug-in's response: the status and the body of a finished request.
namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode;
        public byte[] Data;

        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            Data = data;
        }
    }
}
