/*
 * An empty MonoBehaviour with no members or behaviour of its own.
 */
using UnityEngine;
using System.Xml.Serialization;

public class JsonController : MonoBehaviour
{
}
