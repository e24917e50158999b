/*
 * Controls the player body. Space jumps, touching a Pipe reloads the scene, and touching a Coin
 * adds to the Controller's count and removes the coin. The body's scale follows the phase: 8 in
 * phase 1 or from phase 3 on, and 2 in phase 2. From phase 3 on, a click shrinks it to 2, and it
 * grows back two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;



public class Player : MonoBehaviour
{
    private CircleCollider2D Collider;
    [SerializeField] private Controller controller;
    private int fase;
    private bool minimized;
    private Rigidbody2D Rigidbody;
    [SerializeField] private float JumpSpeed;
    [SerializeField] private float Speed;
    [SerializeField] private Transform Spawn;
    private float timer = 0;

    void Start()
    {
        Collider = GetComponent<CircleCollider2D>();
        Rigidbody = GetComponent<Rigidbody2D>();
        Rigidbody.position = Spawn.position;
        timer = 0.0f;
        fase = 1;
        minimized = true;
    }
    void Update()
    { 
       timer += Time.deltaTime;
        
        if(Input.GetKeyDown(KeyCode.Space)){
     // The force is applied at the next physics step, so zeroing the velocity now cancels any fall
     // first and gives every jump the same push.
     Rigidbody.AddForce(Vector2.up*JumpSpeed);
     Rigidbody.velocity = Vector2.zero;
        }
        if (Input.GetMouseButtonDown(0)){
            // A click is ignored while already shrunk, so it cannot restart the two-second timer
            // repeatedly.
            if ((fase >= 3) && (!minimized))
            {
                ReScale(2);
                timer = 0.0f;
                minimized = true;
            }
        }
         // minimized starts true, so the first rescale happens two seconds after Start.
         if ((timer >= 2.0f) && (minimized))
            {
                UpdateScale();
                minimized = false;
            }
    }
    void UpdateScale()
    {
            if(fase == 2)
            {
            ReScale(2);
            }
            if((fase <= 1) || (fase >= 3))
            {
            ReScale(8);
            }
            
           
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {  
        if(collision.gameObject.CompareTag("Pipe"))
        {
        // Reloading the active scene restarts every object, including the count and the phase.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Coin"))
        {
            // The count may trigger a phase change, which comes back to this object through
            // AddFase.
            controller.AddCount();
            Destroy(collision.gameObject);
        }
    }
  
    private void ReScale(float radio)
    {
      this.transform.localScale = new Vector3(radio, radio);
      
    }

    public void AddFase()
    {   
        fase++;
        // Reaching phase 2 or 3 rescales at once instead of waiting for the timer.
        if((fase == 2) || (fase == 3))
        {
        UpdateScale();
        }
        
    }
}
