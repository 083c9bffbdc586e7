/*
 * Contract through which the big wheel UI asks for the shop for an item id.
 */
using UnityEngine;

public interface UIBigWheelInf
{
    void OpenShop(int itemId);
}
