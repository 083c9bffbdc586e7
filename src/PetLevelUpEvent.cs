/*
 * Event object carrying only the fixed tag below, raised with no payload after a pet purchase.
 */
using Common;
using UnityEngine;

public class PetLevelUpEvent : UGameEvent
{
    public const string EVT_TAG = "PlayerLevelUpEvent";
    public PetLevelUpEvent()
        : base(EVT_TAG)
    { }
}
