using UnityEngine;

public class Limiter_FPS : MonoBehaviour
{
    private int limiteFPS = 60;
    // Start is called before the first frame update
    void Start()
    {
        // Caps the frame rate, which also fixes the per-frame scenery speed.
        Application.targetFrameRate = limiteFPS;
    }

   
}
