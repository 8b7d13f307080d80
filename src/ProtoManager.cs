/// <summary>
/// Holds the config tables, loaded from AppConst.PROTO_DATA_PATH when the component wakes.
/// </summary>
public class ProtoManager : Singleton<ProtoManager>
{
    public ProtoTable<Protoaudio> ProtoAudioTable;
    public ProtoTable<Protoitem> ProtoItemTable;
    public ProtoTable<Protonotice> ProtoNoticeTable;

    protected override void Awake()
    {
        base.Awake();
        ProtoAudioTable = new ProtoTable<Protoaudio>("audio");
        ProtoItemTable = new ProtoTable<Protoitem>("item");
        ProtoNoticeTable = new ProtoTable<Protonotice>("notice");
        ProtoHeadIconTable = new ProtoTable<Protoheadicon>("headicon");
        ProtoGradeTable = new ProtoTable<Protograde>("grade");
        // The tables are the config: sounds wait for it (see AutoSoundButton).
        ConfigMgr.Instance().SetConfigMember(new string[] { "audio", "item", "notice", "headicon", "grade" });
    }

    public ProtoTable<Protoheadicon> ProtoHeadIconTable;
    public ProtoTable<Protograde> ProtoGradeTable;

    // Feature switches: guestbook tabs, honour pages.
    public bool LeaveMessageActive = true;
    public bool HonorEnale = true;

    /// <summary>
    /// The top grade: the grade table's ids run from 1 without gaps.
    /// </summary>
    public short GetMaxGrade()
    {
        short sGrade = 1;
        while (ProtoGradeTable.get(sGrade + 1) != null)
        {
            sGrade++;
        }
        return sGrade;
    }
}
