/*
 * Component that only stores an inspector-editable list of RectTransforms.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class AlignAssetMenuButtons : MonoBehaviour
{
    public List<RectTransform> items = new List<RectTransform>();
}
