/*
 * Static helpers and extension methods for Unity objects. They clear, recolor and fade ex2D sprite
 * components, set one axis of a position or one channel of a material color, and walk a hierarchy
 * to set layers, renderers, colliders, scripts and Animation states. They also cover signed 2D
 * angles, a shuffled number list, a CSV splitter and a vibration coroutine. No state is kept
 * between calls. A fade runs as follows: ToAlpha calls DeleteITween to drop earlier tweens, then
 * ChangeAlpha for the start value, then starts an iTween value tween whose update and completion
 * callbacks call ChangeAlpha again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

// 以下補助系クラス
public static class Util
{
	// 対象オブジェクトとその直下の子オブジェクトの ex2D スプライトをクリアする
	public static void ex2dGoClear(GameObject go)
	{
		if (go == null)
		{
			Debug.Log("Err Util.ex2dGoClear : go is null !!!");
			return;
		}

		Transform tsfGO = go.transform;

		if (tsfGO.GetComponent<exSprite>() != null)
		{
			tsfGO.GetComponent<exSprite>().Clear();
		}

		if (tsfGO.GetComponent<exSpriteFont>() != null)
		{
			tsfGO.GetComponent<exSpriteFont>().Clear();
		}

		if (tsfGO.GetComponent<exSpriteBorder>() != null)
		{
			tsfGO.GetComponent<exSpriteBorder>().Clear();
		}

		// Enumerating a Transform yields only its direct children, so grandchildren and deeper
		// objects keep their sprites.
		foreach (Transform tsfChild in tsfGO)
		{
			if (tsfChild.GetComponent<exSprite>() != null)
			{
				tsfChild.GetComponent<exSprite>().Clear();
			}
			
			if (tsfChild.GetComponent<exSpriteFont>() != null)
			{
				tsfChild.GetComponent<exSpriteFont>().Clear();
			}
			
			if (tsfChild.GetComponent<exSpriteBorder>() != null)
			{
				tsfChild.GetComponent<exSpriteBorder>().Clear();
			}
		}
	}

	// 引数入力での Unity 側の色取得処理
	public static Color convertColor(float _r, float _g, float _b, float _a = 255)
	{
		// Each argument is divided by 255 to reach Unity's 0 to 1 range, e.g. (255, 128, 0) gives
		// about (1, 0.502, 0), and the default alpha of 255 gives 1, fully opaque.
		return new Color(_r / 255, _g / 255, _b / 255, _a / 255);
	}

	// 文字列中の文字カウント処理
	public static int CountChar(string s, string searchS)
	{
		// The result is the number of characters Replace removes, which equals the occurrence
		// count only for a one-character searchS; e.g. "abab" with "ab" gives 4 - 0 = 4 for two
		// occurrences.
		return s.Length - s.Replace(searchS, string.Empty).Length;
	}

	// 数値のリストを作成しそれをランダムに並べ替えて配列として返す。
	// 例えば、Util.getRandomNumList(3)とすると、{1,2,3}→{3,1,2} のように
	// 数値のリストをランダムに並べ替えて返す。ギャラリーで乱数の作成で使用
	// 0 は必要としないので、呼出側で行う必要がある（-1する必要がある）
	public static List<int> getRandomNumList(int n)
	{
		System.Random rnd = new System.Random();
		List<int> valueList = new List<int>();
		for (int i = 1; i <= n; i++) {
			// Next(i) returns 0..i-1, any slot of the i-1 values already placed, so the list holds
			// 1..n in random order. An n of 0 or less gives an empty list.
			int j = rnd.Next(i);
			// Trace for n = 3: i = 1 gives {1}; i = 2 with j = 0 gives {2,1}; i = 3 with j = 1
			// gives {2,3,1}.
			valueList.Insert(j, i);
		}
		return valueList;
	}

	// Vector2.Zerop が 0 である値かを判定する
	public static bool vec2PosJudge(Vector2 vec2)
	{
		if (vec2.x != 0 || vec2.y != 0) return true;
		return false;
	}

	// タッチ操作間の Y 平面での移動量を取得する
	public static float getMoveY(Vector2 _touchStart, Vector2 _touchEnd)
	{
		// Returns the vertical distance without direction, e.g. y 100 to 40 and y 40 to 100 both
		// give 60; equal y stays 0.
		float moveY = 0.0f;

		if (_touchStart.y < _touchEnd.y)
		{
			moveY = _touchEnd.y - _touchStart.y;
		}
		else if (_touchStart.y > _touchEnd.y)
		{
			moveY = _touchStart.y - _touchEnd.y;
		}
		return moveY;
	}
	
	/// <summary>
	/// Transform.position is a struct property, so one axis can't be assigned in place; each of
	/// these setters rebuilds the whole vector from the current values and writes it back.
	/// </summary>
	public static void SetX (this Transform transform, float x)
	{
		Vector3 position = new Vector3(x, transform.position.y, transform.position.z);
		transform.position = position;
	}
	
	public static void SetY (this Transform transform, float y)
	{
		Vector3 position = new Vector3(transform.position.x, y, transform.position.z);
		transform.position = position;
	}
	
	public static void SetZ (this Transform transform, float z)
	{
		Vector3 position = new Vector3(transform.position.x, transform.position.y, z);
		transform.position = position;
	}
	
	public static void SetLocalX (this Transform transform, float x)
	{
		Vector3 position = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		transform.localPosition = position;
	}
	
	public static void SetLocalY (this Transform transform, float y)
	{
		Vector3 position = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
		transform.localPosition = position;
	}
	
	public static void SetLocalZ (this Transform transform, float z)
	{
		Vector3 position = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
		transform.localPosition = position;
	}

	public static void Clear (this Transform transform)
	{
		transform.localPosition = new Vector3(0f,0f,0f);
		transform.localScale = new Vector3(1f, 1f, 1f);
		transform.localRotation = Quaternion.identity;
	}

	public static void SetActive (this Transform transform, bool value)
	{
		transform.gameObject.SetActive(value);
	}

	public static void ClearTransform (GameObject obj)
	{
		obj.transform.localPosition = new Vector3(0f,0f,0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Vector2.Angle gives an unsigned 0 to 180 degrees, and the z of the 2D cross product gives
	/// the turn direction, e.g. v0 (1,0) and v1 (0,1) give +90, and the swapped pair gives -90.
	/// Mathf.Sign returns 1 for 0, so parallel or opposite vectors come back positive.
	/// </summary>
	public static float CalcAngle (Vector2 v0, Vector2 v1)
	{
		v0.Normalize();
		v1.Normalize();
		
		float angle = Vector2.Angle(v0,v1);
		float cross = v0.x * v1.y - v0.y * v1.x;
		angle *= Mathf.Sign(cross);
		return angle;
	}

	public static float CalcAngleAndRotSpeed (Vector2 v0, Vector2 v1, float maxRotationSpeed)
	{
		v0.Normalize();
		v1.Normalize();
		
		float angle = Vector2.Angle(v0,v1);
		// The unsigned angle is capped before the sign is applied, so 90 degrees apart with a cap
		// of 10 gives 10 or -10.
		angle = (float)Mathf.Min(angle, maxRotationSpeed);
		
		float cross = v0.x * v1.y - v0.y * v1.x;
		
		angle *= Mathf.Sign(cross);
		
		return angle;
	}



	/// <summary>
	/// The value goes into GameObject.layer, a layer index, and the recursion sets it on every
	/// descendant.
	/// </summary>
	public static void SetLayer(GameObject gO, int mask)
	{
		gO.layer = mask;
		
		foreach (Transform child in gO.transform)
		{
			SetLayer(child.gameObject, mask);
		}
	}
	
	public static void SetA(this Material mat, float a)
	{
		Color col = new Color(mat.color.r,mat.color.g,mat.color.b,a);
		mat.color=col;
	}
	
	public static void SetR(this Material mat, float r)
	{
		Color col = new Color(r,mat.color.g,mat.color.b,mat.color.a);
		mat.color=col;
	}
	
	public static void SetG(this Material mat, float g)
	{
		Color col = new Color(mat.color.r,g,mat.color.b,mat.color.a);
		mat.color=col;
	}
	
	public static void SetB(this Material mat, float b)
	{
		Color col = new Color(mat.color.r,mat.color.g,b,mat.color.a);
		mat.color=col;
	}
	
	public static void SetColor(GameObject gO, Color col)
	{
		// Renderer.material gives each renderer its own material instance, so the shared material
		// asset keeps its color.
		foreach(Renderer render in gO.GetComponentsInChildren<Renderer>())
		{
			if (render.material != null)
			{
				render.material.color = col;
			}
		}
	}
	
	public static void SetSpriteColor(GameObject gO, Color col)
	{
		exSprite sprite = gO.GetComponent<exSprite>();
		
		if ( sprite != null )
		{
			sprite.color = col;
		}
		
		exSpriteBorder spriteBorder = gO.GetComponent<exSpriteBorder>();
		
		if ( spriteBorder != null )
		{
			spriteBorder.color = col;
		}
		
		exSpriteFont spriteFont = gO.GetComponent<exSpriteFont>();
		
		if ( spriteFont != null )
		{
			spriteFont.topColor = col;
			spriteFont.botColor = col;
		}
		
		foreach (Transform child in gO.transform)
		{
			SetSpriteColor(child.gameObject, col);
		}
	}
	
	/// <summary>
	/// Keeps the largest half-diagonal of the renderers' world-space bounds, e.g. extents (1, 2, 2)
	/// give 3; with no renderer found the result stays -1.
	/// </summary>
	public static float GetBoundSize(GameObject gO)
	{
		float maxSize = -1f;
	
		foreach(Renderer render in gO.GetComponentsInChildren<Renderer>())
		{
			float size = render.bounds.extents.magnitude;
			
			if (size > maxSize)
			{
				maxSize = size;
			}
		}
		
		return maxSize;
	}
	
	public static void SetRenderer(GameObject gO, bool flag)
	{
		foreach(Renderer render in gO.GetComponentsInChildren<Renderer>())
		{
			render.enabled = flag;
		}
	}
	
	public static void SwitchAnimations(GameObject gO, bool flag)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			if (flag)
				animation.Play();
			else
				animation.Stop();
		}
	}
	
	public static void NormalizedTimeAnimations(GameObject gO, float time)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			foreach(AnimationState state in animation)
			{
				state.normalizedTime = time;
			}
		}
	}
	
	public static void PauseAnimations(Animation aO, bool flag)
	{	
		// Pausing sets speed 0 and resuming sets speed 1, so an earlier custom speed is not
		// restored; Sample then applies the current state at once instead of on the next animation
		// update.
		float speed = 1f;
		
		if (flag)
			speed = 0f;
		
		foreach(AnimationState state in aO)
		{
			state.speed = speed;
		}
		
		aO.Sample();
	}
	
	public static void PauseAnimations(GameObject gO, bool flag)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			PauseAnimations(animation, flag);
		}
	}
	
	public static void SetSpeedAnimations(GameObject gO, float speed)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			foreach(AnimationState state in animation)
			{
				state.speed = speed;
			}
			animation.Sample();
		}
	}
	
	public static void EnableCollider(GameObject gO)
	{
		if (gO.collider != null)
		{
			gO.collider.enabled = true;
		}
		
		foreach(Transform child in gO.transform)
		{
			EnableCollider(child.gameObject);
		}
	}

	public static void DisableCollider(GameObject gO)
	{
		if (gO.collider != null)
		{
			gO.collider.enabled = false;
		}
		
		foreach(Transform child in gO.transform)
		{
			DisableCollider(child.gameObject);
		}
	}
	
	public static void SwitchCompornents(GameObject gO, bool flag)
	{
		MonoBehaviour[] mono = gO.GetComponentsInChildren<MonoBehaviour>();
		foreach(MonoBehaviour a_mono in mono)
		{
			a_mono.enabled = flag;
		}
	}
	
	public static void SwitchChildCompornents(GameObject gO, bool flag)
	{
		int childIndex;
		// Unlike SwitchCompornents, gO's own scripts are left alone; each direct child is passed
		// on, which covers that child and everything below it.
		int childCount = gO.transform.GetChildCount();
		
		for (childIndex = 0; childIndex < childCount; childIndex++)
		{
			Transform objChild = gO.transform.GetChild(childIndex);
			if (objChild.gameObject != null)
			{
				SwitchCompornents(objChild.gameObject, flag);
			}
		}
	}
	
	/// <summary>
	/// Splits text into records at newline and fields at comma, skipping spaces and tabs before a
	/// field; quoted fields may hold commas, newlines and doubled quotes. The out list gets one
	/// array per record, and the return holds each record rejoined with commas. E.g. a, "b""c" ,d
	/// then newline then 1,2,3 gives {a, b"c, d} and {1, 2, 3}. Empty text gives one record with
	/// one empty field.
	/// </summary>
	public static string[] CsvToList (string csv, out List<string[]> fields)
	{
		csv = csv.Trim(new char[] { '\r', '\n' });

		List<string> lines = new List<string>();
		
		List<string> values = new List<string>();
		
		fields = new List<string[]>();
		
		int li = csv.Length;
		
		int si = 0;
		
		int ei = 0;
		
		string sValue = string.Empty;
		
		while (true)
		{
			while (si < li)
			{
				if ((csv[si] != ' ') && (csv[si] != '\t')) break;
				
				si++;
			}
			
			if ((si < li) && (csv[si] == '"'))
			{
				ei = si;
				
				while (true)
				{
					// Finds the closing quote; a quote directly followed by another is an escaped
					// pair, so the search steps past both and continues.
					ei = csv.IndexOf('"', ei + 1);
					
					if ((ei + 1 >= li) || (csv[ei + 1] != '"')) break;
					
					ei++;
				}
				
				sValue = csv.Substring(si, (ei - si) + 1);
				
				sValue = sValue.Substring(1, sValue.Length - 2);
				
				sValue = sValue.Replace("\"\"", "\"");
				
				ei++;
				
				while (ei < li)
				{
					if ((csv[ei] == ',') || (csv[ei] == '\n')) break;
					
					ei++;
				}
			}
			else
			{
				ei = si;
				
				while (ei < li)
				{
					if ((csv[ei] == ',') || (csv[ei] == '\n')) break;
					
					ei++;
				}
				
				sValue = csv.Substring(si, ei - si);
				
				// TrimEnd also strips the carriage return of a CRLF line end from an unquoted last
				// field.
				sValue = sValue.TrimEnd();
			}
			
			values.Add(sValue);
			
			if ((ei >= li) || (csv[ei] == '\n'))
			{
				fields.Add(values.ToArray());
				

				// The rebuilt line uses the unquoted values, so a value holding a comma no longer
				// reads as one field there.
				string line = values[0];
				
				for (int i = 1; i < values.Count; i++)
				{
					line = line + "," + values[i];
				}
				
				lines.Add(line);
				
				values = new List<string>();
				
				if (ei >= li)
				{
					return lines.ToArray();
				}
			}
			
			si = ei + 1;
		}
	}

	//
	// 各端末毎に振動させる。時間指定あり
	//	
	public static IEnumerator SetVibrate(float time)
	{
		// Run through StartCoroutine. It calls Handheld.Vibrate once per frame until the summed
		// deltaTime passes time, so a time of 0 or less ends on the first frame without vibrating.
		float wait = 0f;
		while (true)
		{
			wait += Time.deltaTime;
			if (time < wait)
				yield break;
			
			Handheld.Vibrate(); // 端末を振動させます！
			yield return null;
		}
	}

	//
	// iTween の止める
	//	
	public static void DeleteITween(GameObject go)
	{
		// Stops the object's tweens and destroys every iTween component on it, so an earlier fade
		// stops driving the alpha once a new one starts.
		iTween[] tween = go.GetComponents<iTween>();
		
		foreach(iTween t in tween)
		{
			if(null != t)
			{
				iTween.Stop(go);
				UnityEngine.Object.DestroyObject(t);		
			}
		}
	}
	
	//
	// 指定のオブジェクトのアルファ値を変更する..
	//
	public static void ChangeAlpha(GameObject go, float alpha, bool child=true)
	{
		// Children are handled first, and only when child is true. On each object only the first
		// found of exSprite, exSpriteBorder or GameStringsFont gets the new alpha, and its RGB is
		// kept.
		if(child)
		{
			foreach (Transform child2 in go.transform)
			{
				ChangeAlpha(child2.gameObject, alpha, child);
			}
		}
		
		exSprite sprite = go.GetComponent<exSprite>();
		
		if(null != sprite)
		{
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
			return;
		}
		
		exSpriteBorder spriteBorder = go.GetComponent<exSpriteBorder>();
		
		if(null != spriteBorder)
		{
			spriteBorder.color = new Color(spriteBorder.color.r, spriteBorder.color.g, spriteBorder.color.b, alpha);
			return;
		}

		
		GameStringsFont font = go.GetComponent<GameStringsFont>();
		
		if(null != font)
		{
			font.color = new Color(font.color.r, font.color.g, font.color.b, alpha);
			return;
		}
	}
	
	//
	// 指定のオブジェクトのアルファ値を徐々に変更する..
	//
	public static void ToAlpha(GameObject go, float f, float to, float time, float delay = 0.0f, bool child=true, System.Action action = null)
	{
		DeleteITween(go);
		
		ChangeAlpha(go, f, child);
		
		// A linear value tween from f to "to" over time seconds, after delay; e.g. f 0, to 1 and
		// time 0.5 give alpha 0.5 a quarter second in.
		iTween.ValueTo(go, iTween.Hash(
			"from", f,								// from
			"to", to, 								// to
			"islocal",true, 						// islocal
			"time", time, 							// time
			"easeType", "linear",					// easeType
			"delay", delay,							// delay
			"oncomplete", (System.Action<object>)
			(                                       // oncomplete		
				(a) => {
					// Completion sets the end value itself, then runs the optional action.
					ChangeAlpha(go, to, child);
					if(null != action)
					{
						action();
					}
				}),
			"onupdate", (System.Action<float>)
			(                                       // onupdate
				(a) => {
					ChangeAlpha(go, a, child);
				})));
	}
}


// End of File.
