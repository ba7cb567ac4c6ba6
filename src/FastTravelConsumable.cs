/*
 * Consumable that only sets its Type; it overrides nothing else.
 */
using UnityEngine;
using System;

public class FastTravelConsumable : BaseConsumable
{
    public FastTravelConsumable():base()
    {
        Type = "FastTravelConsumable";
    }
}
