/*
 * Loops a menu attract pose: sets the animator to grounded firing and runs upgrade setup once,
 * then each frame sweeps the aim angle and uses the shoot ability.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour
{
    public Animator anim;
    public Ability shoot;
    private float angle = 0.0f;
    private bool up = true;
    public PlayerUpgrader upgrade;

    void Start()
    {
        anim.SetFloat("aimAngle", 0.0f);
        anim.SetBool("isFiring", true);
        anim.SetBool("onGround", true);
        upgrade.Setup();
    }

    void Update()
    {
       if(up){
            angle += 10f * Time.deltaTime;
       }
       else{
            angle -= 10f * Time.deltaTime;
       }

       // Angle slightly overshoots ±10 before flipping, at 10 per second, so one full sweep cycle
       // takes about four seconds.
       if(angle < -10.0f) up = true;
       if(angle > 10.0f) up = false;

       anim.SetFloat("aimAngle", angle);
       shoot.Use();
    }
}
