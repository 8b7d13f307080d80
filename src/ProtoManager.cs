/// <summary>
/// Holds the config tables, loaded from AppConst.PROTO_DATA_PATH when the component wakes.
/// </summary>
public class ProtoManager : Singleton<ProtoManager>
{
    public ProtoTable<Protoaudio> ProtoAudioTable;
    public ProtoTable<Protoitem> ProtoItemTable;
    public ProtoTable<Protonotice> ProtoNoticeTable;
    public ProtoTable<Protozdicon> ProtoZDIconTable;

    protected override void Awake()
    {
        base.Awake();
        ProtoAudioTable = new ProtoTable<Protoaudio>("audio");
        ProtoItemTable = new ProtoTable<Protoitem>("item");
        ProtoNoticeTable = new ProtoTable<Protonotice>("notice");
        ProtoZDIconTable = new ProtoTable<Protozdicon>("zdicon");
        // The tables are the config: sounds wait for it (see AutoSoundButton).
        ConfigMgr.Instance().SetConfigMember(new string[] { "audio", "item", "notice" });
    }
}
