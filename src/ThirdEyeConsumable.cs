/*
 * Activate shows all power-ups through BonusItem and Deactivate hides them, each after the base
 * call.
 */
using UnityEngine;
using System;

public class ThirdEyeConsumable : BaseConsumable
{
    public ThirdEyeConsumable() :base()
    {
        Type = "ThirdEyeConsumable";
    }

    public override void Activate()
    {
        base.Activate();

        BonusItem.ShowAllPowerUps(true);
    }

    public override void Deactivate()
    {
        base.Deactivate();

        BonusItem.ShowAllPowerUps(false);
    }
}
