/*
 * Each frame, writes whose turn it is, from ClaimManager.RedTurn, into this object's TextMeshPro
 * label.
 */
using UnityEngine;
using TMPro;
public class ChangeText : MonoBehaviour
{
    void Update()
    {
        if (ClaimManager.RedTurn)
            gameObject.GetComponent<TextMeshProUGUI>().text = "Red Turn";
        else
            gameObject.GetComponent<TextMeshProUGUI>().text = "Blue Turn";
    }
}
