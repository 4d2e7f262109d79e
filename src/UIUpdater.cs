/*
 * Feeds the HUD from PlayerControl and MapGenerator. Awake finds both objects once, names the
 * current circle from MapGenerator's circle value and starts a fade-in that fades out three
 * seconds later. After that, Update rewrites the nozzle, health, armor and soul texts every frame
 * and tints both hose images by nozzle name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIUpdater : ConsumableEnums
{
    PlayerControl pc;
    MapGenerator mg;

    public Text nozzleHUD;
    public Text healthHUD;
    public Text armorHUD;
    public Text soulHUD;
    public Image hoseViewmodel;
    public Image hoseHUD;
    public Text locationHUD;
    public GameObject nozzleNotif;

    void Awake()
    {
        // A Player-tagged object with PlayerControl and a MapGenerator must exist when Awake runs,
        // or the calls that use them throw.
        pc = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();
        mg = GameObject.FindObjectOfType<MapGenerator>();

        //Depending on the selection where you started
        int circle = mg.GetStatInt("circle");
        // Values 0 to 6 map to named circles and any other value shows its number, e.g. 9 gives
        // "The Lost Circle of Hell (#9)"; only circle 0 plays this object's AudioSource.
        if(circle == 0)
        {
            locationHUD.text = "The First Circle of Hell: Limbo";
            GetComponent<AudioSource>().Play();
        }
        else if(circle == 1)
        {
            locationHUD.text = "The Second Circle of Hell: Lust";
        }
        else if(circle == 2)
        {
            locationHUD.text = "The Third Circle of Hell: Gluttony";
        }
        else if(circle == 3)
        {
            locationHUD.text = "The Fourth Circle of Hell: Greed";
        }
        else if(circle == 4)
        {
            locationHUD.text = "The Fifth Circle of Hell: Wrath";
        }
        else if(circle == 5)
        {
            locationHUD.text = "The Sixth Circle of Hell: Heresy";
        }
        else if(circle == 6)
        {
            locationHUD.text = "The Seventh Circle of Hell: Violence";
        }
        else
        {
            locationHUD.text = "The Lost Circle of Hell (#" + circle + ")";
        }
        StartCoroutine("LocationFadeIn");
    }

    IEnumerator LocationFadeIn()
    {
        // Both triggers need an Animator on the location text, and the 3 s wait uses scaled time,
        // so it stalls while the game is paused.
        locationHUD.gameObject.GetComponent<Animator>().SetTrigger("FadeIn");
        yield return new WaitForSeconds(3.0f);
        LocationFadeOut();
    }

    void LocationFadeOut()
    {
        locationHUD.gameObject.GetComponent<Animator>().SetTrigger("FadeOut");

    }

    void Update()
    {
        nozzleHUD.text = pc.GetStatString("NozzleName");
        // Rounded up so that a sliver of health still shows, e.g. 0.2 displays as 1.
        healthHUD.text = Mathf.Ceil(pc.GetStat("RawHealth")).ToString();
        armorHUD.text = Mathf.Ceil(pc.GetStat("RawArmor")).ToString();
        // Shows the player's collected souls against MapGenerator's souls value.
        soulHUD.text = pc.GetStat("Souls").ToString() + " / " + mg.GetStatInt("souls");

        // Keyed on the display names PlayerControl sets, so renaming a nozzle there needs the same
        // change here; unmatched names keep the previous tint.
        switch(pc.GetStatString("NozzleName"))
        {
            case "None":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.grey;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.grey;
                break;
            case "Standard":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.grey;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.grey;
                break;
            case "Freeze":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.blue;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.blue;
                break;
            case "Blast":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.cyan;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.cyan;
                break;
            case "Pressure":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.yellow;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.yellow;
                break;
            case "Suction":
                hoseViewmodel.gameObject.GetComponent<Image>().color = Color.white;
                hoseHUD.gameObject.GetComponent<Image>().color = Color.white;
                break;
            default:
                break;
        }
    }
}
