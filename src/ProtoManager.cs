/// <summary>
/// Holds the config tables, loaded from AppConst.PROTO_DATA_PATH when the component wakes.
/// </summary>
public class ProtoManager : Singleton<ProtoManager>
{
    /// <summary>
    /// Each table is filled by Awake from its JSON file, so these fields are null until the
    /// component has woken.
    /// </summary>
    public ProtoTable<Protoaudio> ProtoAudioTable;
    public ProtoTable<Protoitem> ProtoItemTable;
    public ProtoTable<Protonotice> ProtoNoticeTable;
    public ProtoTable<Protozdicon> ProtoZDIconTable;
    public ProtoTable<Protoskin> ProtoskinMgrTable;
    public ProtoTable<Protohbexchange> ProtoHbExchangeTable;
    public ProtoTable<Protoquest> ProtoQuestTable;
    public ProtoTable<Protocondition_data> ProtoConditionTable;
    public ProtoTable<Protosevenland> ProtoSevenLandTable;
    public ProtoTable<Protoactive_reward> ProtoActRewardTable;
    public ProtoTable<Protoclothes> ProtoClothesMgrTable;
    public ProtoTable<Protoskill> ProtoSkillMgrTable;
    public ProtoTable<Protoclienteffect> ProtoClientEffectTable;
    public ProtoTable<Protofireworks> ProtoFireWorkTable;
    public ProtoTable<Protosynthesis> ProtoSynthesisTable;
    public ProtoTable<Protomall> ProtoMallTable;

    protected override void Awake()
    {
        // The base wake runs before any table loads.
        base.Awake();
        // Each ProtoTable reads and parses its whole file in the constructor, so a missing file or
        // a non-numeric key throws here and leaves every later table in this list unassigned.
        ProtoAudioTable = new ProtoTable<Protoaudio>("audio");
        ProtoItemTable = new ProtoTable<Protoitem>("item");
        ProtoNoticeTable = new ProtoTable<Protonotice>("notice");
        ProtoZDIconTable = new ProtoTable<Protozdicon>("zdicon");
        ProtoskinMgrTable = new ProtoTable<Protoskin>("skin");
        ProtoHbExchangeTable = new ProtoTable<Protohbexchange>("hbexchange");
        ProtoQuestTable = new ProtoTable<Protoquest>("quest");
        ProtoConditionTable = new ProtoTable<Protocondition_data>("condition");
        ProtoSevenLandTable = new ProtoTable<Protosevenland>("sevenland");
        ProtoActRewardTable = new ProtoTable<Protoactive_reward>("active_reward");
        // The head icon, grade, masking-word and name tables are declared after Awake but are
        // loaded in the same pass.
        ProtoHeadIconTable = new ProtoTable<Protoheadicon>("headicon");
        ProtoGradeTable = new ProtoTable<Protograde>("grade");
        ProtoClothesMgrTable = new ProtoTable<Protoclothes>("clothes");
        ProtoSkillMgrTable = new ProtoTable<Protoskill>("skill");
        ProtoClientEffectTable = new ProtoTable<Protoclienteffect>("clienteffect");
        ProtoFireWorkTable = new ProtoTable<Protofireworks>("fireworks");
        ProtoSynthesisTable = new ProtoTable<Protosynthesis>("synthesis");
        ProtoMallTable = new ProtoTable<Protomall>("mall");
        ProtoMaskwordTable = new ProtoTable<Protomaskingword>("maskword");
        ProtoThirdNameTable = new ProtoTable<Protothird_name>("third_name");
        ProtoSecondNameTable = new ProtoTable<Protosecond_name>("second_name");
        // The tables are the config: sounds wait for it (see AutoSoundButton).
        ConfigMgr.Instance().SetConfigMember(new string[] { "audio", "item", "notice", "headicon", "grade", "skin", "clothes", "skill", "clienteffect", "fireworks", "synthesis", "maskword", "third_name", "second_name" });
    }

    public ProtoTable<Protoheadicon> ProtoHeadIconTable;
    public ProtoTable<Protograde> ProtoGradeTable;

    public ProtoTable<Protomaskingword> ProtoMaskwordTable;
    public ProtoTable<Protothird_name> ProtoThirdNameTable;
    public ProtoTable<Protosecond_name> ProtoSecondNameTable;

    // Feature switches: guestbook tabs, honour pages, the hall's buttons; DoPing 1 pings the room
    // server when it falls silent.
    public bool LeaveMessageActive = true;
    /// <summary>
    /// Every switch here starts on, and nothing in this class changes them.
    /// </summary>
    public bool HonorEnable = true;
    public bool ExchangeEnable = true;
    public bool InviteSharePanel = true;
    public bool FireHall = true;
    public bool GroupWar = true;
    public bool ChatPanel = true;
    public bool MysteryStorePanel = true;
    /// <summary>
    /// Starts at 0, so room-server pings stay off unless something sets this to 1.
    /// </summary>
    public int DoPing = 0;

    /// <summary>
    /// The top grade: the grade table's ids run from 1 without gaps.
    /// </summary>
    public short GetMaxGrade()
    {
        // Counts up from id 1 while the next id exists: with grades 1 to 5, ids 2 through 5 are
        // found, 6 returns null, and 5 is returned. A table without id 2, or an empty one, still
        // gives 1.
        short sGrade = 1;
        while (ProtoGradeTable.get(sGrade + 1) != null)
        {
            sGrade++;
        }
        return sGrade;
    }

    /// <summary>
    /// The skins of one tab of the skin panel, by id.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, Protoskin> GetTypedSkin(int nType)
    {
        // A new dictionary is built on every call, so changes to it do not reach the table. Keys
        // come from the table's own dictionary, so Add never meets a duplicate.
        System.Collections.Generic.Dictionary<int, Protoskin> dic = new System.Collections.Generic.Dictionary<int, Protoskin>();
        foreach (var i in ProtoskinMgrTable.get())
        {
            if (i.Value.type == nType)
            {
                dic.Add(i.Key, i.Value);
            }
        }
        return dic;
    }
}
