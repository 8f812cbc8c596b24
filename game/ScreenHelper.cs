/*
 * Scales a 0 to 1 position to pixels: (0.5, 0.5) on a 1920×1080 screen gives (960, 540).
 */
using UnityEngine;

public class ScreenHelper : MonoBehaviour {

    public static Vector2 NormalViewPos(Vector2 pos) {
    
		return new Vector2((pos.x*Screen.width),(pos.y*Screen.height));
    }
}
