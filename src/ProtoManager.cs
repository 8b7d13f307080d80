/// <summary>
/// Holds the config tables, loaded from AppConst.PROTO_DATA_PATH when the component wakes.
/// </summary>
public class ProtoManager : Singleton<ProtoManager>
{
    public ProtoTable<Protoaudio> ProtoAudioTable;
    public ProtoTable<Protoitem> ProtoItemTable;
    public ProtoTable<Protonotice> ProtoNoticeTable;
    public ProtoTable<Protoskin> ProtoskinMgrTable;
    public ProtoTable<Protoclothes> ProtoClothesMrgTable;
    public ProtoTable<Protoskill> ProtoSkillMgrTable;
    public ProtoTable<Protoclienteffect> ProtoClientEffectTable;
    public ProtoTable<Protofireworks> ProtoFireWorkTable;
    public ProtoTable<Protosynthesis> ProtoSynthesisTable;

    protected override void Awake()
    {
        base.Awake();
        ProtoAudioTable = new ProtoTable<Protoaudio>("audio");
        ProtoItemTable = new ProtoTable<Protoitem>("item");
        ProtoNoticeTable = new ProtoTable<Protonotice>("notice");
        ProtoskinMgrTable = new ProtoTable<Protoskin>("skin");
        ProtoClothesMrgTable = new ProtoTable<Protoclothes>("clothes");
        ProtoSkillMgrTable = new ProtoTable<Protoskill>("skill");
        ProtoClientEffectTable = new ProtoTable<Protoclienteffect>("clienteffect");
        ProtoFireWorkTable = new ProtoTable<Protofireworks>("fireworks");
        ProtoSynthesisTable = new ProtoTable<Protosynthesis>("synthesis");
        // The tables are the config: sounds wait for it (see AutoSoundButton).
        ConfigMgr.Instance().SetConfigMember(new string[] { "audio", "item", "notice", "skin", "clothes", "skill", "clienteffect", "fireworks", "synthesis" });
    }
}
