// The second family's digit-sprite number; the same widget (a HowinImageNum field can take one).
public class DortanorImageNum : HowinImageNum
{
}
