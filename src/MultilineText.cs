/*
 * Renders text as separate tk2d text meshes, with one child object per line. Each child copies the
 * font and style of the core text mesh on the same object, and the core's own renderer is hidden.
 * UpdateText word-wraps a string into lines of at most maxLineChars characters and then calls
 * Commit, which throws away the previous line children and builds new ones. Start commits whatever
 * text was set in the inspector. When there are more lines than maxLines, the text and the line
 * spacing shrink together to fit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class MultilineText : MonoBehaviour
{
    public tk2dTextMesh coreField;

    public MultilineVerticalAlign align;

    public string text = string.Empty;

    public float lineHeight = 3f;

    public int maxLineChars = 16;

    public int maxLines = 3;

    public MultilineText()
    {
    }

    private void Awake()
    {
        if (this.coreField == null)
        {
            this.coreField = base.gameObject.GetComponent<tk2dTextMesh>();
        }
    }

    private void Start()
    {
        this.Commit();
    }

    public void Commit()
    {
        // Removes the line children from the previous Commit first. At runtime Destroy is
        // deferred, so they disappear only at the end of the frame.
        this.DestroyExtraFields();
        if (this.coreField != null)
        {
            // The core mesh only supplies style, so its renderer is hidden and only the per-line
            // children show.
            this.coreField.GetComponent<MeshRenderer>().enabled = false;
            string[] lines = this.text.Split(new char[] { '\n' });
            int length = lines.Length;
            float scaleFactor = 1f;
            // Too many lines shrink everything by length / maxLines. With 6 lines and maxLines 3
            // the factor is 2: the text scale halves, line spacing drops from 3 to 1.5, and the
            // block height across 5 gaps is 7.5.
            if (length > this.maxLines)
            {
                scaleFactor = (float)length / this.maxLines;
            }
            List<tk2dTextMesh> lineMeshes = new List<tk2dTextMesh>();
            float scaledLineHeight = this.lineHeight / scaleFactor;
            float totalHeight = (length - 1) * scaledLineHeight;
            for (int i = 0; i < length; i++)
            {
                GameObject lineObject = new GameObject(string.Concat("MultilineText", i));
                lineObject.transform.parent = base.transform;
                lineObject.transform.localScale = Vector3.one;
                lineObject.transform.localRotation = Quaternion.identity;
                lineObject.layer = this.coreField.gameObject.layer;
                tk2dTextMesh lineMesh = lineObject.AddComponent<tk2dTextMesh>();
                lineMesh.GetComponent<MeshRenderer>().material = this.coreField.font.material;
                lineMesh.maxChars = this.maxLineChars;
                lineMesh.useGradient = this.coreField.useGradient;
                lineMesh.color = this.coreField.color;
                lineMesh.color2 = this.coreField.color2;
                lineMesh.anchor = this.coreField.anchor;
                lineMesh.font = this.coreField.font;
                lineMesh.kerning = this.coreField.kerning;
                lineMesh.scale = this.coreField.scale / scaleFactor;
                lineMesh.text = lines[i];
                lineMesh.Commit();
                lineMeshes.Add(lineMesh);
            }
            int count = lineMeshes.Count;
            switch (this.align)
            {
                case MultilineVerticalAlign.TOP:
                {
                    for (int j = 0; j < count; j++)
                    {
                        lineMeshes[j].gameObject.transform.localPosition = new Vector3(0f, -j * scaledLineHeight, 0f);
                    }
                    return;
                }
                case MultilineVerticalAlign.MIDDLE:
                {
                    for (int k = 0; k < count; k++)
                    {
                        lineMeshes[k].gameObject.transform.localPosition = new Vector3(0f, -k * scaledLineHeight + totalHeight / 2f, 0f);
                    }
                    return;
                }
                case MultilineVerticalAlign.BOTTOM:
                {
                    for (int l = 0; l < count; l++)
                    {
                        lineMeshes[l].gameObject.transform.localPosition = new Vector3(0f, -l * scaledLineHeight + totalHeight, 0f);
                    }
                    break;
                }
                default:
                {
                    return;
                }
            }
        }
    }

    private void DestroyExtraFields()
    {
        tk2dTextMesh[] componentsInChildren = base.GetComponentsInChildren<tk2dTextMesh>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            // GetComponentsInChildren also returns this object's own core mesh, which must
            // survive.
            if (componentsInChildren[i].gameObject != base.gameObject)
            {
                // Inside the editor, including play mode there, DestroyImmediate removes the
                // children at once.
                if (Application.isEditor)
                {
                    UnityEngine.Object.DestroyImmediate(componentsInChildren[i].gameObject);
                }
                else
                {
                    UnityEngine.Object.Destroy(componentsInChildren[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Context-menu entries for previewing the wrapping in the editor with fixed sample strings.
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        this.UpdateText("You don't have enough coins for that, play to earn more!".ToUpper());
    }

    [ContextMenu("Test2")]
    public void Test2()
    {
        this.UpdateText("The name of your product.".ToUpper());
    }

    /// <summary>
    /// Wraps greedily on spaces, counting each word's length plus one space. A word that would push
    /// the count past maxLineChars starts a new line. With the default of 16, "THE NAME OF YOUR
    /// PRODUCT." counts 4, 9 and 12. YOUR would make 17, so it wraps and the count resets to 5, and
    /// PRODUCT. brings it to 14, giving "THE NAME OF\nYOUR PRODUCT.". Words are never split.
    /// </summary>
    public void UpdateText(string newText)
    {
        char[] separators = new char[] { ' ' };
        string[] words = newText.Split(separators);
        int length = words.Length;
        int lineLength = 0;
        newText = string.Empty;
        for (int i = 0; i < length; i++)
        {
            lineLength = lineLength + words[i].Length + 1;
            if (lineLength > this.maxLineChars)
            {
                newText = string.Concat(newText, "\n");
                lineLength = words[i].Length + 1;
            }
            else if (i != 0)
            {
                newText = string.Concat(newText, " ");
            }
            newText = string.Concat(newText, words[i]);
        }
        this.text = newText;
        this.Commit();
    }
}
