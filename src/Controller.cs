/*
 * Counts collected coins, shows the count on screen and spawns pipe sets at this object's
 * position. The first set spawns on the first frame; each later set spawns 1.6 s after a coin
 * pickup. Every 20th coin starts a one-second delay, after which the phase advances both here and
 * in the player. The phase decides which Pipes entry supplies the next set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Controller : MonoBehaviour
{
   
    [SerializeField] private List<Pipes> Pipes;
    [SerializeField] private Player player;
    private Vector3 point;
    private int Count;
    private int fase;
    private bool recogido = false;
    private float Timer ;
    [SerializeField] private Text text;
    private float timeUpgrade;
    private bool firstpipe = false;
    private bool startUpgrade = false;

    private void Start()
    {
     Count = 0;
     fase = 1;
     point = transform.position;
     recogido = false;
    }
    private void Update()
    { 
        
        text.text = Count.ToString();
        if(!firstpipe)
        {
            Generate_Unic(0);
            firstpipe = true;
        }
        if (recogido){
            Timer += Time.deltaTime; 
        }
        if (startUpgrade)
        {
            timeUpgrade += Time.deltaTime;
        }
        // The delay runs only after a 20th, 40th, and so on coin, and the reset makes Upgrade fire
        // once per trigger.
        if (timeUpgrade >= 1.0f)
        {
            startUpgrade = false;
            timeUpgrade = 0.0f;
            Upgrade();
        }
        // Timer only advances after a coin is collected, so spawning is driven by pickups rather
        // than by a fixed clock.
        if(Timer >= 1.6f)
        {
            if(fase == 1)
            { 
            Generate_Unic(0);
            }
            else if (fase == 2){
            Generate_Unic(1);
            }
            else
            {
            // Random.Range with ints excludes the upper bound, so this yields index 0 or 1.
            int  random = Random.Range(0, 2);
             Generate_Random(random);
            }
            Timer = 0;
            recogido = false;
        }
       
        
    }
    private void Generate_Unic(int valor)
    {
       
       Instantiate(Pipes[valor].GenerateElement(),point,Quaternion.identity);
    }
    private void Generate_Random(int random)
    {
       Instantiate(Pipes[random].GenerateElement(),point,Quaternion.identity);
    }
    public void AddCount()
    {
       Count++;
       recogido = true;
       // For example, Count 40 gives 40 % 20 == 0, which starts the upgrade delay.
       if(Count%20 == 0 && Count != 0)
       {
            startUpgrade = true;
            
       }
    }
 
     private void Upgrade()
     {
        player.AddFase();
        fase++;   
     }
     public int GetFase()
     {
        return fase;
     }
}
