/*
 * Stores inspector-set grid size and vertical and horizontal cell counts.
 */
using UnityEngine;

public class GridGenerator : MonoBehaviour{
	public float width = 50f;
	public float height = 50f;

	[Space]
	public int vertical = 10;
	public int horizontal = 10;
}
