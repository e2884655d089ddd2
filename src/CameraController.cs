/*
 * Keeps the camera trailing the player horizontally, aimed a fixed offset ahead of the way the
 * player faces, while its own height and depth stay put.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject Player;
    public float offset;
    public float offsetSmoothing;

    private Vector3 playerPosition;
    void Start()
    {
        
    }

    
    void Update()
    {
        playerPosition = new Vector3(Player.transform.position.x, transform.position.y, transform.position.z);

        // Positive x scale means facing right, so the target leads to the right.
        if(Player.transform.localScale.x > 0f)
        {
            playerPosition = new Vector3(playerPosition.x + offset, playerPosition.y, playerPosition.z);
        }

        else
        {
            playerPosition = new Vector3(playerPosition.x - offset, playerPosition.y, playerPosition.z);
        }
        transform.position = Vector3.Lerp(transform.position, playerPosition, offsetSmoothing * Time.deltaTime);
    }
}
