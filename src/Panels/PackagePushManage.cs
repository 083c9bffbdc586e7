// Where the gift pack now on screen was pushed from (the pay position its purchase is booked to);
// a closing pack page resets it.
public static class PackagePushManage
{
    public static PayPosCustom payPos = PayPosCustom.None;

    public static void resetPayPos()
    {
        payPos = PayPosCustom.None;
    }
}
