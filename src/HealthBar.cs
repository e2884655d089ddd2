/*
 * Behaviour whose Start and Update run but perform no work.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
