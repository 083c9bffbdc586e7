// Game core: how a roadside NPC moves once shown.
public enum PlebRunState
{
    Run,
    Stand
}
