/// <summary>
/// The top-level screens that GameStateMgr moves between; None is the state before the first load.
/// </summary>
public enum eGameState
{
    eGameState_None,
    eGameState_Load,
    eGameState_FastLogin,
    eGameState_Login,
    eGameState_Guide,
    eGameState_Hall,
    eGameState_Game,
    eGameState_End,
}
