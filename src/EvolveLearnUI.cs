/// <summary>
/// Evolve page that starts the model idle and has no extra setup.
/// </summary>
public class EvolveLearnUI : EvolveBaseUI
{
    public override void Show(int roleId, UIPlayerModelController _modelAni)
    {
        base.Show(roleId, _modelAni);
        modelAnim.PlayIdle();
    }

    public override void InitUI()
    {

    }
}
