/*
 * Builds iTween value tweens in a fluent chain that drive a field or property found by reflection.
 * MyValueTo finds the member and creates a MyTween on a new child GameObject, holding a Hashtable
 * already filled with update and complete handlers. The chained setters either add keys to that
 * Hashtable or set MyTween members. Start hands the Hashtable to iTween.ValueTo, so call it after
 * the other setters.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Reflection;

public static class MyTweenUtil
{
	/// <summary>
	/// Finds the field (or, on a GameObject, the field or property) to tween and adds a MyTween on
	/// a new child of the owning GameObject. Returns null when nothing matches; every chained helper passes null
	/// through, so a failed lookup makes the whole chain a no-op.
	/// </summary>
	public static MyTween MyValueTo (this UnityEngine.Object uObj, string fieldName) {
		Component component = uObj as Component;
		GameObject gObject = null;
		Type type = null;
		FieldInfo fieldInfo = null;
		PropertyInfo propInfo = null;

		// A Component is searched for fields only, not properties. DeclaredOnly limits the lookup
		// to members declared by the concrete type, so a field inherited from a base class is not
		// found.
		if (component != null){
			type = component.GetType();
			fieldInfo = type.GetField(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
			gObject = component.gameObject;
		} else {
			gObject = uObj as GameObject;
			if (gObject != null) {
				// Components are tried in order, field before property on each, and the first
				// component with either one wins. If the first component has a property "alpha"
				// and the second a field "alpha", the property on the first is used.
				Component[] components = gObject.GetComponents(typeof(Component));
				foreach( Component comp in components ){
					component = comp;
					type = component.GetType();
					fieldInfo = type.GetField(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
					if (fieldInfo != null)
						break;
					
					propInfo = type.GetProperty(fieldName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
					if (propInfo != null) 
						break;
				}
			}
		}

		// Anything other than a Component or GameObject leaves both lookups null and returns null.
		if( fieldInfo != null || propInfo != null ){
			if (gObject != null){
				// Each tween lives on a child object of its own, as a message sent to an object reaches
				// every MyTween on it.
				MyTween myTween = new GameObject("MyTween").AddComponent<MyTween>();
				myTween.transform.parent = gObject.transform;
				myTween.component = component;
				myTween.fieldInfo = fieldInfo;
				myTween.propertyInfo = propInfo;
				// The type comes from the member's current value at run time, not from its
				// declared type.
				myTween.type = (fieldInfo != null) ? fieldInfo.GetValue(component).GetType() : propInfo.GetValue(component,null).GetType();

				Hashtable hash = new Hashtable();
				// iTween sends these handler names as messages to the child object that carries the
				// MyTween component added above.
				hash.Add("onupdate","MyTweenUpdateHandler");
				hash.Add("onupdatetarget",myTween.gameObject);
				hash.Add("oncomplete","MyTweenOnComplete");
				hash.Add("oncompletetarget",myTween.gameObject);
				myTween.hash = hash;
			return myTween;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The tween runs on the child object, so iTween's handler messages reach only this MyTween. A
	/// null tween passes through without starting anything.
	/// </summary>
	public static MyTween Start (this MyTween myTween) {
		if (myTween != null) {
			iTween.ValueTo(myTween.gameObject,myTween.hash);
		}
		return myTween;
	}

	/// <summary>
	/// These three set MyTween members rather than the Hashtable, whose onupdate entries already
	/// name MyTweenUpdateHandler on the child.
	/// </summary>
	public static MyTween OnUpdate (this MyTween myTween, string name) {
		if (myTween != null) { 
			myTween.onupdate = name; 
		}
		return myTween;
	}

	public static MyTween OnUpdateTarget (this MyTween myTween, GameObject gObject) {
		if (myTween != null) { 
			myTween.onupdatetarget = gObject; 
		}
		return myTween;
	}

	public static MyTween OnUpdateParam (this MyTween myTween, UnityEngine.Object obj) {
		if (myTween != null) { 
			myTween.onupdateparams = obj;
		}
		return myTween;
	}

	public static MyTween Time (this MyTween myTween, float val) {
		if (myTween != null) { 
			// Hashtable.Add throws ArgumentException on an existing key, so setting Time twice on
			// one tween throws instead of overwriting; every hash setter below behaves the same.
			myTween.hash.Add ("time", val); 
		}
		return myTween;
	}

	public static MyTween Delay (this MyTween myTween, float val) {
		if (myTween != null) { 
			myTween.hash.Add ("delay", val);
		}
		return myTween;
	}

	public static MyTween Speed (this MyTween myTween, float val) {
		if (myTween != null) { 
			myTween.hash.Add ("speed", val);
		}
		return myTween;
	}

	/// <summary>
	/// The enum and string overloads both write the same "easetype" key, so only one of them can be
	/// used per tween.
	/// </summary>
	public static MyTween Easetype (this MyTween myTween, iTween.EaseType val) {
		if (myTween != null) { 
			myTween.hash.Add ("easetype", val); 
		}
		return myTween;
	}

	public static MyTween Easetype (this MyTween myTween, string val) {
		if (myTween != null) { 
			myTween.hash.Add ("easetype", val); 
		}
		return myTween;
	}

	/// <summary>
	/// Each overload boxes its value under "from". The float and double overloads store different
	/// boxed types, so pair each with a To of the same type.
	/// </summary>
	public static MyTween From (this MyTween myTween, float val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val);
		}
		return myTween;
	}

	public static MyTween From (this MyTween myTween, double val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val);
		}
		return myTween;
	}

	public static MyTween From (this MyTween myTween, Rect val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val);
		}
		return myTween;
	}

	public static MyTween From (this MyTween myTween, Color val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val);
		}
		return myTween;
	}

	public static MyTween From (this MyTween myTween, Vector3 val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val);
		}
		return myTween;
	}

	public static MyTween From (this MyTween myTween, Vector2 val) {
		if (myTween != null) { 
			myTween.hash.Add("from", val); 
		}
		return myTween;
	}

	/// <summary>
	/// These mirror the From overloads and store the end value under "to".
	/// </summary>
	public static MyTween To (this MyTween myTween, float val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}

	public static MyTween To (this MyTween myTween, double val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}

	public static MyTween To (this MyTween myTween, Rect val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}

	public static MyTween To (this MyTween myTween, Color val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}

	public static MyTween To (this MyTween myTween, Vector3 val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}
	public static MyTween To (this MyTween myTween, Vector2 val) {
		if (myTween != null) { 
			myTween.hash.Add("to", val); 
		}
		return myTween;
	}
}
