using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the programme guide grid.
/// </summary>
public class EpgTemplate : MonoBehaviour
{
    [SerializeField] private Text txtEpg;

    public void Init(string text, Font font)
    {
        txtEpg.text = text;
        txtEpg.font = font;
    }
}
