/*
 * Declares Test1, a Unity component with no fields or methods.
 */
using UnityEngine;
using System.Xml.Schema;

public class Test1 : MonoBehaviour{

	
}
