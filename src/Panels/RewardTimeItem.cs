// A timed reward that may open the role pack page (UIPackageRole.Show takes one; every caller passes none).
public class RewardTimeItem
{
}
