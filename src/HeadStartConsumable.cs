/*
 * Activate starts a player boost with Value and sets HasSuperBoost. Update always returns true,
 * and Deactivate only calls the base.
 */
using UnityEngine;
using System;

public class HeadStartConsumable : BaseConsumable
{
    public HeadStartConsumable()
        : base()
    {
        Type = "HeadStartConsumable";
    }

    public override void Activate()
    {
        base.Activate();
        GamePlayer.SharedInstance.StartBoost(Value);
        GamePlayer.SharedInstance.HasSuperBoost = true;
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override bool Update()
    {
        return true;
    }
}
