/*
 * Base for parameter objects whose ToJson text AddRequestParam embeds verbatim; the base version
 * returns an empty string.
 */
using UnityEngine;

public class APIRequestItem
{
	public APIRequestItem(){
	}
	public virtual string ToJson(){
		return string.Empty;
	}
}
