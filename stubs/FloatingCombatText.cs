// Stand-in for the Floating Combat Text asset, not its code: nothing floats; the text, its type and
// the object's name go to the console, and the last text shown is kept.
using System;
using UnityEngine;

namespace EckTechGames.FloatingCombatText
{
    public enum CombatTextType
    {
        Hit
    }

    public class OverlayCanvasController : MonoBehaviour
    {
        public static OverlayCanvasController instance;

        public string LastText;

        private void Awake() => instance = this;

        public void ShowCombatText(GameObject target, CombatTextType combatTextType, string text)
        {
            LastText = text;
            Console.WriteLine($"Combat text: {text} ({combatTextType}) on {target.name}");
        }
    }
}
