using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Both callbacks are empty, so this component has no runtime effect.
/// </summary>
public class MainMenu1 : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
