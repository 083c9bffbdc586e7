/*
 * Shows and hides a panel with a dimming backdrop behind it. Open either runs a coroutine that
 * waits for the end of the frame and fades in a backdrop loaded from Resources over 0.4 s, or
 * builds it at once with the animator off. SetBGProperty puts the backdrop under the popup's
 * parent just before it and copies the popup's canvas sorting order. Close fades the backdrop out,
 * may play the close clip, and then destroys the backdrop and hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Popup : MonoBehaviour
{
    public Color backgroundColor = new Color(10 / 255f, 10 / 255f, 10 / 255f, .6f);
    /// <summary>
    /// Added to the popup's local position to place the backdrop; the default moves it 100 units
    /// along z.
    /// </summary>
    public Vector3 offset = new Vector3(0, 0, 100);
    [HideInInspector]
    public GameObject m_background;
    Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Open(bool playAnim = true)
    {
        if (playAnim)
            StartCoroutine("AddBackground");
        else
        {
            AddBackgroundImme();
        }
    }

    public void Close(bool immdiate = false)
    {
        if (animator != null && !immdiate)
        {
            animator.enabled = true;
            // The close clip plays only when the open state is current.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("PopupOpen"))
            {
                animator.Play("PopupClose");
            }
            RemoveBackground();
            this.SetCoroutine(RunPopupDestroyImme, .3f, true);
        }
        else
        {
            RemoveBackground();
            RunPopupDestroyImme();
        }
    }

    public void RunPopupDestroyImme()
    {
        Destroy(m_background);
        // The popup is deactivated, not destroyed, so Open can show it again.
        gameObject.SetActive(false);
    }

    void AddBackgroundImme()
    {
        if (animator)
            animator.enabled = false;
        if (m_background != null)
        {
            SetBGProperty();
            StopAllCoroutines();
            Destroy(m_background);
        }
        // A fresh backdrop is instantiated on every open; an earlier one is destroyed above.
        m_background = Instantiate(Resources.Load("UIPrefabs/PopupBG") as GameObject);
        Image image = m_background.GetComponent<Image>();
        SetBGProperty();
        image.color = new Color(0, 0, 0, .8f);
        image.canvasRenderer.SetAlpha(0.0f);
        // With a duration of zero, the alpha jumps straight from 0 to 1.
        image.CrossFadeAlpha(1.0f, 0, true);
    }

    IEnumerator AddBackground()
    {
        if (animator)
            animator.enabled = true;
        yield return new WaitForEndOfFrame();
        if (m_background != null)
        {
            SetBGProperty();
            StopAllCoroutines();
            yield return 0;
        }
        m_background = Instantiate(Resources.Load("UIPrefabs/PopupBG") as GameObject);
        Image image = m_background.GetComponent<Image>();
        SetBGProperty();
        image.color = new Color(0f, 0f, 0f, .8f);
        image.canvasRenderer.SetAlpha(0.0f);
        image.CrossFadeAlpha(1.0f, .4f, true);
    }

    void SetBGProperty()
    {
        // Because SetParent below keeps the local position, this value stays local under the new
        // parent.
        m_background.transform.localPosition = transform.localPosition + offset;
        m_background.transform.SetParent(transform.parent, false);
        // Inserting at the popup's own index moves the popup one place later, so it draws over the
        // backdrop.
        m_background.transform.SetSiblingIndex(transform.GetSiblingIndex());
        m_background.layer = LayerMask.NameToLayer("UI");

        Canvas canvas = m_background.GetComponent<Canvas>();
        if (canvas == null)
            canvas = m_background.AddComponent<Canvas>();
        canvas.overrideSorting = true;
        Canvas popupCanvas = GetComponent<Canvas>();
        if (popupCanvas)
        {
            canvas.sortingOrder = popupCanvas.sortingOrder;
        }

        m_background.AddComponent<GraphicRaycaster>();
    }

    public void RemoveBackground()
    {
        if (m_background)
        {
            Image image = m_background.GetComponent<Image>();
            if (image != null)
                image.CrossFadeAlpha(0f, 0.2f, true);
        }
    }
}
