/*
 * Activate sets NoStumble and starts the stumble-proof effect and audio. No override here resets
 * the flag or stops the effect.
 */
using UnityEngine;
using System;

public class NoStumbleConsumable : BaseConsumable
{
    public NoStumbleConsumable():base()
    {
        Type = "NoStumbleConsumable";
    }

    public override void Activate()
    {
        base.Activate();
        GamePlayer.SharedInstance.NoStumble = true;
        GamePlayer.SharedInstance.playerFx.StartStumbleProof();
        AudioManager.SharedInstance.StartStumbleProof();
    }
}
