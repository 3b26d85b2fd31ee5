using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives lights tagged "star" from the music's spectrum, either one band per light or all lights
/// from a single band.
/// </summary>
public class testing : MonoBehaviour {

    public int amount; //number of objects tagged "star"

    public int sample; //number of spectrum samples

    public AudioSource aud; //audio source

    float[] spectrum; //float array amount of audio samples indsdie musc

    public GameObject[] stars; //array for lights

    public bool individualTotalSpectrum;
    public bool groupTotalSpectrum;

    public Toggle toggle;

    // Use this for initialization
    void Start ()
    {
        // The array order decides which spectrum band each light gets in spread mode.
        stars = GameObject.FindGameObjectsWithTag("star"); //all taged items "star" in a hierarchy will be applied 

        amount = GameObject.FindGameObjectsWithTag("star").Length;// length of any items with tag "star"

	}
	
	// Update is called once per frame
	void Update ()
    {

        // The toggle is read every frame, so its label and mode always match the current toggle
        // state.
        if(toggle.isOn)
        {
            individualTotalSpectrum = true;
            groupTotalSpectrum = false;
            toggle.GetComponentInChildren<Text>().text = "Spread";
        }
        else if (!toggle.isOn)
        {
            groupTotalSpectrum = true;
            individualTotalSpectrum = false;
            toggle.GetComponentInChildren<Text>().text = "Group";
        }

            // Unity requires sample to be a power of two from 64 to 8192; it must also exceed
            // amount, since bands up to index amount are read below.
            spectrum = aud.GetSpectrumData(sample, 0, FFTWindow.BlackmanHarris); //FFT sample, init and window

        /// two toggle methods below determine the sound the game objects react to, the incoming light effect and intepsity, or them all changing at the same time,

        if (individualTotalSpectrum == true)

        {


            for (int s = 0; s < amount; s++)

            {


                // Band values are tiny, so they are scaled by 1000 to drive the green channel and
                // intensity visibly.
                stars[s].GetComponent<Light>().color = new Color(stars[s].GetComponent<Light>().color.r, spectrum[s] * 1000, stars[s].GetComponent<Light>().color.b, stars[s].GetComponent<Light>().color.a);


                stars[s].GetComponent<Light>().intensity = spectrum[s] * 1000;

            }

        }
        else if (groupTotalSpectrum == true)
        {
            foreach (GameObject star in stars)
            {
                // Every light reads the one band at index amount, so they all change together.
                star.GetComponent<Light>().color = new Color(star.GetComponent<Light>().color.r, spectrum[amount] * 1000, star.GetComponent<Light>().color.b, star.GetComponent<Light>().color.a);

                star.GetComponent<Light>().range = spectrum[amount] * 500;
            }
        }

    }
}
