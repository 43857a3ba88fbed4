/*
 * Drives a tween's effects from its per-step values. A reflected field or property on `component`
 * receives the value, and a named method on another GameObject is notified through `SendMessage`.
 * Six overloads of the update handler each cover one value type, and they all share the same
 * steps. First the value is written only when `type` exactly matches that overload's type, then
 * the update callback fires. `MyTweenOnComplete` sends the completion message and then destroys
 * this object, so it must come after the last update.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class MyTween : MonoBehaviour 
{
    public GameObject onstarttarget;
    public string onstart;
    public Object onstartparams;
    public GameObject onupdatetarget;
    public string onupdate;
    public Object onupdateparams;

    public GameObject oncompletetarget;
    public string oncomplete;
    public Object oncompleteparams;
    /// <summary>
    /// The instance that `fieldInfo` or `propertyInfo` is applied to; it must hold the reflected
    /// member, or `SetValue` throws.
    /// </summary>
    public Component component;

    public System.Collections.Hashtable hash = new Hashtable();


    /// <summary>
    /// Compared by exact type equality, so a `float` member is never written by the `double`
    /// overload, nor a `Vector3` by the `Vector2` one.
    /// </summary>
    public System.Type type;
    /// <summary>
    /// When both are set, the field wins and the property is ignored.
    /// </summary>
    public FieldInfo fieldInfo;
    public PropertyInfo propertyInfo;

    void MyTweenUpdateHandler(float val)
    {
        // A type mismatch skips only the member write; the update callback below still runs with
        // `val`.
        if (type == typeof(float))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                // The `null` index arguments mean the property must not be an indexer.
                propertyInfo.SetValue(component, val, null);
            }
        }
        // Both a target and a non-empty method name are needed, so either one alone silences the
        // update callback.
        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                // Fixed parameters replace the tweened value, so the receiver never sees `val` on
                // this path.
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }

    void MyTweenUpdateHandler(double val)
    {
        // Same flow as the `float` overload, applied to `double` members.
        if (type == typeof(double))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                propertyInfo.SetValue(component, val, null);
            }
        }

        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }
    
    void MyTweenUpdateHandler(Rect val)
    {
        // Same flow, applied to `Rect` members; the `Rect` is passed as a boxed value.
        if (type == typeof(Rect))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                propertyInfo.SetValue(component, val, null);
            }
        }

        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }

    void MyTweenUpdateHandler(Color val)
    {
        // Same flow for `Color`, for example to fade a material colour held in a field or
        // property.
        if (type == typeof(Color))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                propertyInfo.SetValue(component, val, null);
            }
        }

        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }

    void MyTweenUpdateHandler(Vector3 val)
    {
        // Same flow for `Vector3` members.
        if (type == typeof(Vector3))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                propertyInfo.SetValue(component, val, null);
            }
        }

        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }

    void MyTweenUpdateHandler(Vector2 val)
    {
        // Same flow for `Vector2`; a `Vector3` member is skipped even though Unity converts
        // between the two implicitly.
        if (type == typeof(Vector2))
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(component, val);
            }
            else if (propertyInfo != null)
            {
                propertyInfo.SetValue(component, val, null);
            }
        }

        if (this.onupdatetarget != null && !string.IsNullOrEmpty(this.onupdate))
        {
            if (this.onupdateparams != null)
            {
                onupdatetarget.SendMessage(this.onupdate, this.onupdateparams);
            }
            else
            {
                onupdatetarget.SendMessage(this.onupdate, val);
            }
        }
    }

    void MyTweenOnComplete()
    {
        // The completion target needs the same two conditions as the update target.
        if (this.oncompletetarget != null && !string.IsNullOrEmpty(this.oncomplete))
        {
            if (this.oncompleteparams != null)
            {
                oncompletetarget.SendMessage(this.oncomplete, this.oncompleteparams);
            }
            else
            {
                // Without parameters, the receiving method is called with no argument.
                oncompletetarget.SendMessage(this.oncomplete);
            }
        }

        // Destroys this tween's own child object, and does so even when no completion target is
        // set.
        Object.Destroy(gameObject);
    }
}
