/*
 * Shows an integer value as a row of icons: m_IImageCount background images with filled foreground
 * images drawn over them. init caches the template positions once, stores the value, lays out the
 * background and then the foreground, and finally invokes onValueChange. Both lists need a
 * template image at index 0. Extra images are cloned from that template and any surplus images are
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIProgress : MonoBehaviour
{
    public int maxValue;
    public int minValue;

    public List<Image> m_listImageForeground;
    public List<Image> m_listImageBackground;
    public int m_IImageCount;
    public Vector3 m_vec3Interval;

    private Vector3 m_vec3StartForeground;
    private Vector3 m_vec3StartBackground;

    private bool m_isFirstTime = true;

    private int m_IValue;

    public int value {
		get { return m_IValue; }
	}

    public UnityEvent onValueChange;

    public void init(int value){
        initVec3();
        m_IValue = value;
        initBackground();
        initForeground();
        if (onValueChange != null) onValueChange.Invoke();
    }

    void initForeground()
    {
        // Scales the value into icon slots, which are rounded down below. For example, with min 0,
        // max 10, 5 images and value 7, the result is 7*5/10 = 3.5, so 3 foreground icons are
        // shown. A value below min gives a negative count and hides all of them.
        float filledCount = (this.m_IValue- this.minValue) * 1f * this.m_IImageCount / (this.maxValue - this.minValue); 
		// Shifts the row so it is centred on the template position. With 5 images the offset is 2
		// intervals, which places the icons from -2 to +2 intervals around it.
		Vector3 centreOffset = (this.m_IImageCount - 1f) * this.m_vec3Interval / 2f;
		for (int i = 0; i < Mathf.FloorToInt(filledCount); i++)
		{
            if (i >= this.m_listImageForeground.Count) {
                Image image = Object.Instantiate<Image>(this.m_listImageForeground[0]);
                this.m_listImageForeground.Add(image);
                image.transform.SetParent(this.m_listImageForeground[0].transform.parent);
                image.transform.localScale = this.m_listImageForeground[0].transform.localScale;
                image.transform.localRotation = this.m_listImageForeground[0].transform.localRotation;
            }
            this.m_listImageForeground[i].gameObject.SetActive(true);
			// Moving each icon to the end of the sibling order draws the foreground icons on top
			// of the background ones.
			this.m_listImageForeground[i].transform.SetAsLastSibling();
			this.m_listImageForeground[i].transform.localPosition = this.m_vec3StartForeground + i * this.m_vec3Interval - centreOffset;
        }
        for (int j = Mathf.FloorToInt(filledCount); j < this.m_listImageForeground.Count; j++)
		{
            this.m_listImageForeground[j].gameObject.SetActive(false);
        }
    }

    void initBackground()
    {
        Vector3 centreOffset = (this.m_IImageCount - 1f) * this.m_vec3Interval / 2f;
        for (int i = 0; i < this.m_IImageCount; i++)
        {
            if (i >= this.m_listImageBackground.Count)
            {
                Image image = Object.Instantiate<Image>(this.m_listImageBackground[0]);
                this.m_listImageBackground.Add(image);
                image.transform.parent = this.m_listImageBackground[0].transform.parent;
                image.transform.localScale = this.m_listImageBackground[0].transform.localScale;
                image.transform.localRotation = this.m_listImageBackground[0].transform.localRotation;
            }
            this.m_listImageBackground[i].gameObject.SetActive(true);
            this.m_listImageBackground[i].transform.SetAsFirstSibling();
            this.m_listImageBackground[i].transform.localPosition = this.m_vec3StartBackground + i * this.m_vec3Interval - centreOffset;
        }
        for (int j = this.m_IImageCount; j < this.m_listImageBackground.Count; j++)
        {
            this.m_listImageBackground[j].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Captures the start positions only on the first call. The layout later moves the template
    /// images, so reading their positions again would shift the whole row on every call.
    /// </summary>
    void initVec3()
    {
        if (m_isFirstTime) {
            m_isFirstTime = false;
            this.m_vec3StartForeground = this.m_listImageForeground[0].transform.localPosition;
            this.m_vec3StartBackground = this.m_listImageBackground[0].transform.localPosition;
        }
    }

    public int m_testInt;
    [ContextMenu("测试")]
    void test (){
        init(m_testInt);
    }
}
