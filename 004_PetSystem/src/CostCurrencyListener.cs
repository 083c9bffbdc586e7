using UnityEngine;
using GameHelper;

/// <summary>
/// Holds no members.
/// </summary>
public class CostCurrencyListener
{
}
