using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cars the player can own, loaded once from the resource CarSettings.
/// </summary>
public class CarSettings : ScriptableObject
{
    private const string RESOURCE_NAME = "CarSettings";

    public List<CarState> cars = new List<CarState>();

    private static CarSettings mInstance;
    public static CarSettings Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = Resources.Load<CarSettings>(RESOURCE_NAME);
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Returns null when no car has this id.
    /// </summary>
    public CarState FindCarById(string id)
    {
        return cars.Find(car => car.id == id);
    }
}
