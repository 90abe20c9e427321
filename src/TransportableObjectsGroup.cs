/*
 * Component holding an array of transportable objects, empty by default.
 */
using UnityEngine;

public class TransportableObjectsGroup : MonoBehaviour
{
    public TransportableObject[] objects = new TransportableObject[0];
}
