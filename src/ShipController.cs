/*
 * Simulates a ship's engine and gearbox and turns them into forward force on its Rigidbody.
 * FixedUpdate does this only after SetShip has supplied the definition, properties and GearsSetup,
 * and it stops once DemoMode is called. Each step first grades the current RPM against the gear's
 * good and perfect bands, then computes RPM and thrust. GearUp, Accelerate and NitroOn are reached
 * by SendMessage from RaceManager, and ShipControllerEnemy calls GearUp directly.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    public ShipDefinition shipDefinition;
    public ShipProperties currentProperties;

    public GameObject perfectParticles;
    public GameObject goodParticles;
    public GameObject startParticles;

    public GameObject accelerateSound;
    public GameObject fullChargeSound;


    public AudioClip perfectSound;
    public AudioClip goodSound;

    public float maxRPM;
    public float dragCoeficient;
    public float weightCoeficient;
    public float electricCoeficient;
    public float potencyCoeficient;
    public float potencyBase;
    public float nitroExtra;
    public float nitroTime;

    public AnimationCurve engineTorque;
    public AnimationCurve gearRPMOverTime;

    public GearsSetup gears;

    public int currentGear;
    public float currentSpeed;
    public float currentRPM;
    public Vector3 fuerzaImpulso;

    /// <summary>
    /// Time spent in the current gear, fed through gearRPMOverTime; GearUp seeds it with a head
    /// start.
    /// </summary>
    float timer;

    bool demoMode;

    public bool goodGear;
    public bool perfectGear;

    bool started = false;

    public bool perfectExit = false;

    float rpm;

    void Start()
    {
        currentRPM = 0;
        started = false;
    }

    public virtual void FixedUpdate()
    {
        if (started && !demoMode)
        {
            UpdateGoodGear();
            CalculateSpeed();
        }
        else
        {

        }
    }

    public void CalculateSpeed()
    {
        // The nitro window counts down on every step, even when there is no ship definition.
        nitroTime -= Time.deltaTime;

        if (shipDefinition != null)
        {
            if (currentGear <= 0)
            {
                // In gear 0 or below, RPM decays by 1000 per second down to 0, and the gear clock
                // resets.
                currentRPM -= 1000 * Time.deltaTime;
                currentRPM = Mathf.Max(0, currentRPM);
                timer = 0;
            }
            else
            {
                timer += Time.deltaTime;
                // In gear, RPM follows the curve at timer / timeForMax, scaled by maxRPM and
                // capped at it, so anything Accelerate added is overwritten here.
                currentRPM = Mathf.Min(maxRPM, gearRPMOverTime.Evaluate(timer / gears.gears[currentGear].timeForMax) * maxRPM);

                // The force is the torque curve at the RPM fraction, multiplied by potencyBase
                // plus potency weighted by potencyCoeficient.
                fuerzaImpulso = Vector3.right * engineTorque.Evaluate(currentRPM / maxRPM) * (potencyBase + currentProperties.potency * potencyCoeficient);

                if (nitroTime > 0)
                {
                    fuerzaImpulso += Vector3.right * nitroExtra;
                }

                // A higher agravity lowers drag, and weightCoeficient scales weight into mass;
                // both are reapplied on every step.
                rigidbody.drag = dragCoeficient / currentProperties.agravity;
                rigidbody.mass = currentProperties.weight / weightCoeficient;

                rigidbody.AddForce(fuerzaImpulso * Time.deltaTime);
            }
        }
    }

    public void UpdateGoodGear()
    {
        perfectGear = false;
        goodGear = false;

        // The good band bounds are inclusive and the perfect bounds exclusive, and a perfect shift
        // counts only inside a good band.
        if (currentRPM >= gears.gears[currentGear].goodGearMin && currentRPM <= gears.gears[currentGear].goodGearMax)
        {
            goodGear = true;
            if (currentRPM > gears.gears[currentGear].perfectGearMin && currentRPM < gears.gears[currentGear].perfectGearMax)
            {
                perfectGear = true;
            }
        }
    }

    public void Accelerate()
    {
        // Revs by a random 700 to 1999, since the int version of Random.Range excludes the
        // maximum, and is capped at maxRPM.
        currentRPM += Random.Range(700, 2000);
        currentRPM = Mathf.Min(currentRPM, maxRPM);        
        accelerateSound.GetComponent<AudioSource>().Stop();
        accelerateSound.GetComponent<AudioSource>().Play();
    }

    public void GearUp()
    {
        // Gear 5 is the top; a shift past it stays at 5 with no bonus, effects or sounds.
        currentGear++;
        if (currentGear > 5)
        {
            currentGear = 5;
        }
        else
        {
            timer = gears.gears[currentGear].rpmConservation;
            // These flags come from the last UpdateGoodGear, which graded the RPM against the gear
            // being left.
            if (perfectGear)
            {
                timer += gears.gears[currentGear].perfectBonus;

                GameObject particles = Instantiate(perfectParticles, transform.position, transform.rotation * Quaternion.Euler(0, -90, 0)) as GameObject;
                particles.transform.parent = transform;
                // Spawned effects are children of the ship and are removed after 3 seconds.
                Destroy(particles, 3);

                gameObject.GetComponent<AudioSource>().clip = perfectSound;
                gameObject.GetComponent<AudioSource>().Play();

            }
            else if (goodGear)
            {
                GameObject particles = Instantiate(goodParticles, transform.position, transform.rotation * Quaternion.Euler(0, -90, 0)) as GameObject;
                particles.transform.parent = transform;
                Destroy(particles, 3);
                timer += gears.gears[currentGear].goodBonus;

                gameObject.GetComponent<AudioSource>().clip = goodSound;
                gameObject.GetComponent<AudioSource>().Play();
            }

            accelerateSound.GetComponent<AudioSource>().Play();
            fullChargeSound.GetComponent<AudioSource>().Stop();
            // The full charge sound starts 0.01 s before the accelerate clip ends.
            fullChargeSound.GetComponent<AudioSource>().PlayDelayed(accelerateSound.GetComponent<AudioSource>().clip.length - 0.01f);
        }
    }

    public void NitroOn()
    {
        // Nitro lasts the ship's nitroTime plus 5 seconds and replaces any time left.
        nitroTime = currentProperties.nitroTime + 5;
    }

    public void DemoMode()
    {
        demoMode = true;

        fullChargeSound.GetComponent<AudioSource>().enabled = false;
        accelerateSound.GetComponent<AudioSource>().enabled = false;
    }

    public void SetShip(GameObject spawnedShip, ShipDefinition spawnedProperties)
    {
        shipDefinition = spawnedProperties;
        currentProperties = shipDefinition.GetCurrentProperties();

        gears = spawnedShip.GetComponent<GearsSetup>();

        // This flag lets FixedUpdate run the physics steps.
        started = true;

    }
}
