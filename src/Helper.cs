using JetBrains.Annotations;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;

public static class Helper 
{
	/**
	 * Znajduje losowy element z podanej listy.
	 */
	public static T GetRandomElement<T>(List<T> list)
	{
		// A null or empty list yields default(T), which is null for reference types, so callers
		// must check the result.
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		// Random.Range with int arguments excludes the upper bound, so the index always stays
		// within 0..Count-1.
		return list[UnityEngine.Random.Range(0, list.Count)];
	} 
	
	/**
     * Po wywołaniu czeka wskazaną liczbę sekund i wywołuje wskazaną metodę.
     */
	public static IEnumerator Wait(float time, Action action)
	{
		// Realtime waiting ignores Time.timeScale, so this still fires while paused. Repeat below
		// uses scaled time and stalls at timeScale 0.
		yield return new WaitForSecondsRealtime(time);
		action();
	}
	
	/**
     * Po wywołaniu oczekuje (opcjonalnie) i wyowołuje wskazaną metodę, następnie cyklicznie wywoływuje ją po wskazanym interwale.
     */
	public static IEnumerator Repeat(float interval, Action action, bool startImmediately = false)
	{
		if (startImmediately) action();
		// This never ends by itself; the caller has to stop the coroutine.
		while (true)
		{
			yield return new WaitForSeconds(interval);
			action();
		}
	}
	
	/**
	 * 	Zmiana kanału alpha komponentu CanvasGroup od wartości from do wartości to, z szybkościa o szybkości speed, o maksymalnej dokładności osiągnięcia wartości to.
	 */
	public static IEnumerator FadeInOutCanvasGroup(CanvasGroup canvasGroup, float from, float to, float speed, Action completed = null)
  {
      bool endLoop = false;

      while (endLoop == false)
      {
		  // The fade starts from the current alpha. 'from' only chooses the direction.
		  float newAlpha = canvasGroup.alpha;
          if (to >= from)
          {
              // This uses scaled time, so at timeScale 0 the fade never completes.
              newAlpha += Time.deltaTime * speed; // tu się ustala szybkość
              if (newAlpha > to)
              {
                  newAlpha = to;
                  // The callback runs before the final alpha is written below, so it still sees
                  // the previous frame's value.
                  completed?.Invoke();
                  endLoop = true;
              }
          }
          else
          {
              newAlpha -= Time.deltaTime * speed;
              if (newAlpha < to)
              {
                  newAlpha = to;
                  completed?.Invoke();
                  endLoop = true;
              }
          }

          canvasGroup.alpha = newAlpha;
          yield return null;
      }
    }
	
	/**
	 * Animacja liczby w komponencie Text od 0 do podanej wartosci 'to' z formatowaniem tekstu.
	 */
	public static IEnumerator CountTextAnimation(Text text, float waitBeforeTime, float to, string formatExpression)
    {
		text.text = String.Format(formatExpression, 0f);
        yield return new WaitForSeconds(waitBeforeTime);

        // The count always takes about 100 frames whatever the frame rate. For example, to = 250
        // adds 2.5 per frame. With to <= 0 it ends on the first frame.
        float step = to / 100f;
        float current = 0;

        bool exitLoop = false;
        while (!exitLoop)
        {
            current += step;

            if (current >= to)
            {
                current = to;
                exitLoop = true;
            }
            text.text = String.Format(formatExpression, current);
            yield return null;
        }
    }
	
	/**
	 * Zmiana z podanej wartości from do wartości to z podaną szybkością speed na podstawie counter'a którego wartość jest przekazywana w delegacie onValueChangedAction.
	 * Uwaga - do działania używa skali czasu co może powodować niepożądane efekty, np. w przypadku animacji pauzy animacja nie zostanie wykonana
	 * ponieważ skala czasu wynosi zero. W tym celu można użyć parametru timeScale i ustawić skalę na nieefektywną TimeScaleEnum.Unscaled.
	 */
	public static IEnumerator LerpValueCor(float from, float to, float speed, Action<float> onValueChangedAction, TimeScaleEnum timeScale = TimeScaleEnum.Scaled)
    {
        // When from equals to, the descending branch runs and normally finishes on the first
        // frame.
        bool isAsc = from < to;
        bool lerpComplete = false;
        float current = from;

        while (!lerpComplete)
        {
            float delta = timeScale == TimeScaleEnum.Scaled ? Time.deltaTime : Time.unscaledDeltaTime;
            if (isAsc)
            {
                current += delta * speed;
                if (current > to)
                {
                    current = to;
                    lerpComplete = true;
                }
            }
            else
            {
                current -= delta * speed;
                if (current < to)
                {
                    current = to;
                    lerpComplete = true;
                }
            }

            onValueChangedAction?.Invoke(current);
            yield return null;
        }
    }
	
	/**
	 * Przejście po wszystkich dzieciach podanego transforma. 
	 */
	public static void EnumerateChildren(Transform transform, Action<Transform> childAction)
    {
        for (var i = 0; i < transform.childCount; i++)
        {
            var childTransform = transform.GetChild(i);
            childAction(childTransform);
        }
    }
	
	/**
	 * Znalezienie elementu na podstawie podanego typu.
	 */
	public static List<T> GetElementsFrom<T>(bool self, bool child, Transform parent)
	{
		List<T> elements = new List<T>();
		if (self)
		{
			elements.AddRange(parent.GetComponents<T>());
		}			
		if (child)
		{
			// GetComponentsInChildren also returns the parent's own components, so those already
			// listed are skipped.
			elements.AddRange(parent.GetComponentsInChildren<T>().Except(elements));
		}
		return elements;
	}
	
	/**
	 * Znalezienie elementu na podstawie podanego typu.
	 */
	public static List<T> GetElementsFrom<T>(bool self, bool child, List<Transform> transforms)
	{
		List<T> ret = new List<T>();
		transforms.ForEach(x => ret.AddRange(GetElementsFrom<T>(self, child, x)));
		return ret;
	}
	
	/**
	 * Miga kolorami from, to z szybkością speed.
	 */
	public static IEnumerator BlinkColor(Color from, Color to, MeshRenderer meshRenderer, float speed) 
	{
		// Both halves run on unscaled time, so the blink also plays while paused. Reading
		// .material gives this renderer its own material instance.
		yield return LerpValueCor(0f, 1f, speed, f => meshRenderer.material.color = Color.Lerp(from, to, f),
			TimeScaleEnum.Unscaled);
		yield return LerpValueCor(1f, 0f, speed, f => meshRenderer.material.color = Color.Lerp(from, to, f),
			TimeScaleEnum.Unscaled);
	}
		
	/**
	 * Wykonuje funkcje LookAt, na wskazanym elemecie z obrotem w Y.
	 */
	public static void LookAt(Transform trans, Vector3 pos, float rotateSpeed)
	{
		Vector3 direction = pos - trans.position;
        direction.Normalize();
        Quaternion lookRotation =    Quaternion.LookRotation(direction);    
		Quaternion rotation = Quaternion.Slerp(trans.rotation, lookRotation, rotateSpeed * Time.deltaTime);
		// Only the yaw is kept, so the object stays upright.
		rotation = Quaternion.Euler(new Vector3(0, rotation.eulerAngles.y, 0));
		trans.rotation = rotation; 
	}
    
	/**
	 * Sprawdza czy target znajduję się przed danym elementem na podstawie frontAngle jako najszeszego kąta widzenia.
	 */
	public static bool IsInFrontOfTarget(Transform transform, Vector3 targetPos, float frontAngle)
	{
		Vector3 targetDir = targetPos - transform.position;
		Vector3 forward = transform.forward;
		// Vector3.Angle is unsigned (0..180), so frontAngle is half the cone. For example, 45
		// gives a 90 degree cone.
		return Vector3.Angle(targetDir, forward) < frontAngle;
	}
	
	/**
	 * Sprawdza czy dana warstwa znajduje się w sprawdzanym layermask.
	 */
	public static bool IsInLayerMask(int layer, LayerMask layermask)
	{
		// This is true when the layer's bit is already in the mask. For example, layer 3 tests bit
		// value 8.
		return layermask == (layermask | (1 << layer));
	}
	
	public static class Math
	{
		[Pure]
		public static float LinearFalloff(Vector3 location, Vector3 targetPos, float radius)
		{
			float distance = (location - targetPos).magnitude;
			// The result is 1 at the target and 0 at radius, and it goes negative beyond that
			// because it is not clamped. For example, distance 5 with radius 20 gives 0.75.
			return 1 - distance /radius;
		}

		/**
		 * Easein lerp.
		 */
		public static float EaseInLerp(float lerpValue)
		{
			// This maps 0..1 to 0..1 with a slow start. For example, 0.5 gives about 0.293.
			return 1 - Mathf.Cos(lerpValue * Mathf.PI * 0.5f);
		}
		
		/**
		 * Easeout lerp.
		 */
		public static float EaseOutLerp(float lerpValue)
		{
			return Mathf.Sin(lerpValue * Mathf.PI * 0.5f);
		}

		/**
		 * Ease in lerp od min do max.
		 */
		public static float EaseInLerp(float min, float max, float lerpValue)
		{
			float percent = EaseInLerp(lerpValue);
			// For example, min 10, max 20 and lerpValue 1 give 20.
			return percent * (max - min) + min;
		}
	}
}
