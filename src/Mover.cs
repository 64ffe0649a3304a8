/*
 * Each frame sets the local position from world x plus 0.01, moving the object steadily along x
 * with z zeroed.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    void Update()
    {
        transform.localPosition = new Vector3(transform.position.x + .01f, transform.position.y, 0);
    }
}
