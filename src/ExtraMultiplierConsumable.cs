/*
 * Activate adds Value, cast to int, to AdditionalScoreMultiplier. Update deactivates at once and
 * returns false, and Deactivate does not subtract the bonus.
 */
using UnityEngine;
using System;

public class ExtraMultiplierConsumable : BaseConsumable
{
    public ExtraMultiplierConsumable():base()
    {
        Type = "ExtraMultiplierConsumable";
    }

    public override void Activate()
    {
        base.Activate();

        GameProfile.SharedInstance.AdditionalScoreMultiplier += (int)Value;
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override bool Update()
    {
        Deactivate();
        return false;
    }
}
