// Stand-in for the FreeParallax asset's component: not its code. It draws no layers; each frame
// its object moves along x by Speed x deltaTime.
using UnityEngine;

public class FreeParallax : MonoBehaviour
{
    public float Speed;

    void Update()
    {
        Vector3 position = transform.position;
        position.x += Speed * Time.deltaTime;
        transform.position = position;
    }
}
