// Stands in for the outside shader script GPU_4D: nothing of it is called, so it holds nothing.
using UnityEngine;

public class GPU_4D : MonoBehaviour { }
