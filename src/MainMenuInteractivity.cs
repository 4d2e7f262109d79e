/*
 * Drives the main menu: handlers hide menu controls, fire a trigger on the main camera's Animator,
 * wait 3.5 seconds in a coroutine, then load the game scene, show the close-credits button, or
 * quit. Coroutines are started by name string, so renaming them breaks those calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuInteractivity : MonoBehaviour
{
    public Text gameTitle;

    public Button[] buttons;
    public Button closeCredits;

    public GameObject autopsy;

    /// <summary>
    /// Hides the title and every button; EnableButtons reverses this.
    /// </summary>
    void DisableButtons() {
        gameTitle.gameObject.SetActive(false);
        for(int i = 0; i < buttons.Length; i++) {
            buttons[i].gameObject.SetActive(false);
        }
    }

    void EnableButtons() {
        gameTitle.gameObject.SetActive(true);
        for(int i = 0; i < buttons.Length; i++) {
            buttons[i].gameObject.SetActive(true);
        }
    }

    public void Play() {
        StartCoroutine("StartGame");
    }

    private IEnumerator StartGame() {
        DisableButtons();
        autopsy.SetActive(false);        
        Camera.main.GetComponent<Animator>().SetTrigger("StartGame");
        // The wait lets the camera animation play before the CircleOfHell scene loads.
        yield return new WaitForSeconds(3.5f);
        SceneManager.LoadScene("CircleOfHell");
    }

    /// <summary>
    /// False opens credits and hides the menu; true closes them, so callers pass whether credits
    /// are currently shown.
    /// </summary>
    public void Credits(bool creditsEnabled) {
        if(!creditsEnabled) {
            DisableButtons();
            StartCoroutine("StartCredits");
        } else {
            StartCoroutine("CloseCredits");
        }
    }

    private IEnumerator StartCredits() {
        Camera.main.GetComponent<Animator>().SetTrigger("OpenCredits");
        yield return new WaitForSeconds(3.5f);
        // Shown only after the animation's wait.
        closeCredits.gameObject.SetActive(true);
    }

    private IEnumerator CloseCredits() {
        closeCredits.gameObject.SetActive(false);
        Camera.main.GetComponent<Animator>().SetTrigger("CloseCredits");
        yield return new WaitForSeconds(3.5f);
        // The menu returns only once the close animation's wait ends.
        EnableButtons();
    }

    public void Quit() {
        DisableButtons();
        StartCoroutine("EndGame");
    }

    private IEnumerator EndGame() {
        Camera.main.GetComponent<Animator>().SetTrigger("QuitGame");
        yield return new WaitForSeconds(3.5f);
        // Application.Quit does nothing inside the Unity editor.
        Application.Quit();
    }
}
