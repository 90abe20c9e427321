/*
 * Holds a car's chosen tuning values, mostly indices and floats, and round-trips them through
 * Unity's JsonUtility.
 */
using System;
using UnityEngine;

[Serializable]
public class TuningState
{
    public int ChasisColor;
    public int Wheel;
    public int WheelColor;

    public float ClirrensFront = 0.1f;
    public float ClirrensRear = 0.1f;

    public int EngineTear;
    public int SuspensionTear;
    public int BrakesTear;
    public int NitroTear;
    public float GlassTint = 0.1f;

    public string Number = "PLAYER";

    public float WheelCamber;

    public int Spoiler;
    public int Hood;

    public int Door;

    public static TuningState Create(string json)
    {
        try
        {
            return JsonUtility.FromJson<TuningState>(json);
        }
        catch
        {
            return new TuningState();
        }
    }

    public string Serialize()
    {
        return JsonUtility.ToJson(this);
    }

    public TuningState Clone()
    {
        // Copies through a JSON round trip, so the clone shares no data with this object.
        return Create(Serialize());
    }

    public override string ToString()
    {
        return Serialize();
    }
}
