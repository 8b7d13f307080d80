using UnityEngine;

/// <summary>
/// Team record. The comment block below lists the server's field names and types; some widths
/// differ from the fields declared here.
/// </summary>
public class ZDInfo

{

	//guildid int 公会/战队id unique或使用编号(1000001开始增加)
 //   guildleaderid int 队长accountID
 //   guildname string 队伍名称
 //   guildicon int 队伍头像
 //   notice string 战队的宣言
 //   guildlevel short 战队等级
 //   membernum short 成员数量
 //   maxnum  short 战队成员上限
 //   guildscore  shor 战队积分
 //   guildrank   short 战队排名
 //   fansnum  int 战队支持人数
 //   chktype  short 加入检查的类型
 //   needgrade short 加入战队需要的玩家等级
	public ulong uLeaderID ;
	public string  strLeaderName;
	public ulong  nID;
	public string  strName ;
	public ushort  uIconID;
	public string  strNotice;
	public ushort  uLevel ;
	public ushort  uCurNum ;
	public ushort  uMaxNum ;
	public ushort  uScore ;
	public ushort  uRankNum ;
	public ulong   uFansNum  ;

	public ushort   chktype    ;
	public ushort  needgrade     ;


} 
