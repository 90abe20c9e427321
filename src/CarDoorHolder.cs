/*
 * Reads the part type from the CarPart on the same object and returns that object's
 * InteractiveCarPart as the door, fetching both again on every access.
 */
using UnityEngine;

[RequireComponent(typeof(CarPart))]
public class CarDoorHolder : MonoBehaviour
{
    public CarPartType type
    {
        get
        {
            return GetComponent<CarPart>().type;
        }
    }

    public InteractiveCarPart door
    {
        get
        {
            return GetComponent<InteractiveCarPart>();
        }
    }
}
