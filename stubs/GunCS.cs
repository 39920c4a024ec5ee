// Stands in for the touch-controls asset's demo gun (GunCS), written for this project from how its
// demo bullet uses it: the bullet is given the gun that fired it and keeps nothing else of it.
using UnityEngine;

public class GunCS : MonoBehaviour
{
}
