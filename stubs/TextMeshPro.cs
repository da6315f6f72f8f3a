// Stand-in for TextMeshPro: a UI text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        /// <summary>
        /// Only stores the string; TextMeshPro also redraws the text.
        /// </summary>
        public string text { get; set; }
    }
}
