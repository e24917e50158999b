/*
 * Scrolls this object left and destroys it after a lifetime of 12 seconds. While the Controller
 * reports phase 3, it accelerates and its lifetime shortens.
 */
using UnityEngine;

public class Escenario : MonoBehaviour
{
    [SerializeField] private float Speed;
    private Controller controller;
    private float Timer;
    private float destruction;
    private float TimeDestruction;
    void Start()
    {
       GameObject gameController = GameObject.FindWithTag("Controller");
       // Needs an object tagged Controller with a Controller component in the scene.
       controller = gameController.GetComponent<Controller>();
       Timer = 0.0f;
       destruction = 0.0f;
       TimeDestruction = 12.0f;
    }

    void Update()
    {
        // Moves Speed units per frame rather than per second, so the scroll rate depends on the
        // frame rate.
        transform.position = new Vector2(transform.position.x - Speed, transform.position.y);
        destruction += Time.deltaTime;
        if(controller.GetFase() == 3){
           Timer += Time.deltaTime;

           
        }
        // After 1.5 s of its life in phase 3, speed grows and lifetime shrinks by 0.005 every frame.
        if(Timer >= 1.5f){
           Speed = Speed + 0.005f;
           TimeDestruction = TimeDestruction - 0.005f;
           
        }
           // Age counts from Start, so a shrinking TimeDestruction makes the object vanish
           // earlier.
           if(destruction >= TimeDestruction){
           Destroy(this.gameObject);
           }
        
    }
}
