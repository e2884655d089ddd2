/*
 * Counts crystals the owning object touches: each crystal-tagged trigger is destroyed, the count
 * rises by one, and the label shows the new total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CrystalManager : MonoBehaviour
{
    int Crystals = 0;

    [SerializeField] private Text Crystaltext;

    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.CompareTag("crystal"))
        {
            Destroy(collision.gameObject);
            Crystals++;
            Crystaltext.text = "Crystals:" + Crystals.ToString();
        }
    }
}
