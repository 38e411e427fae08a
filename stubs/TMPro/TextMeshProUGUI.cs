// Plain stand-in for TextMeshPro's UI text, not TextMeshPro's code.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Behaviour
{

    public string text = "";

}
