// Game core: a skill the UI asks the run to use.
public class SkillV2
{
    public int id;
    public float duration;
}
