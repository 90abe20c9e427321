/*
 * Holds a list of transforms that is set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPoints : MonoBehaviour
{
    public List<Transform> points = new List<Transform>();
}
