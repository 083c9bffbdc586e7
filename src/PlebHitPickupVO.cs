/*
 * Records one collected spawn id with its own copies of the pickup entries, copying type and num
 * into new PickupData objects so the record is separate from the source array.
 */
using System.Collections.Generic;


public class PlebHitPickupVO
{
    public int pickId;
    public List<PickupData> pickupList = new List<PickupData>();
    public PlebHitPickupVO(int pickIdVal, PickupData[] pickupListVal)
    {
        pickId = pickIdVal;
        pickupList.Clear();
        for (int i = 0; i < pickupListVal.Length; i++)
        {
            PickupData data = new PickupData();
            // A null entry is logged as an error and still added as a default PickupData, so the
            // list length matches the source.
            if (pickupListVal[i] != null)
            {
                data.type = pickupListVal[i].type;
                data.num = pickupListVal[i].num ;
            }
            else
            {
                DortanorLog.Error("怎么可能为空？");
            }
            pickupList.Add(data);
        }
    }
}
