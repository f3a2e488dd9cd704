using UnityEngine;

public static class TanUtil {

	/// <summary>
	/// Channels from 0 to 255.
	/// </summary>
	public static Color getColorBaseFloat(float r, float g, float b, float a){
		return new Color (r / 255f, g / 255f, b / 255f, a / 255f);
	}

	/// <summary>
	/// The head faces the point: up turns away from it, as the sprites face their bottom.
	/// </summary>
	public static void headTo2D(Transform trans, Vector2 point){
		trans.up = vector2 (trans.position) - point;
	}

	/// <summary>
	/// The tail faces the point: up turns toward it.
	/// </summary>
	public static void tailTo2D(Transform trans, Vector2 point){
		trans.up = tailTo2DVector (trans, point);
	}

	public static Vector2 tailTo2DVector(Transform trans, Vector2 point){
		return point - vector2 (trans.position);
	}

	/// <summary>
	/// Draws an index with the given weights: {60, 30, 10} gives 0 six times in ten.
	/// </summary>
	public static int indexOfGacha(float[] weights){
		float total = 0;
		for (int i = 0; i < weights.Length; i++) {
			total += weights [i];
		}
		float pick = Random.Range (0f, total);
		for (int i = 0; i < weights.Length; i++) {
			if (pick < weights [i]) {
				return i;
			}
			pick -= weights [i];
		}
		return weights.Length - 1;
	}

	/// <summary>
	/// True with the given chance in percent.
	/// </summary>
	public static bool isGacha(float percent){
		return Random.Range (0f, 100f) < percent;
	}

	public static T[] shuffle<T>(T[] items){
		T[] result = (T[])items.Clone ();
		for (int i = result.Length - 1; i > 0; i--) {
			int j = Random.Range (0, i + 1);
			T temp = result [i];
			result [i] = result [j];
			result [j] = temp;
		}
		return result;
	}

	public static void setActive(GameObject[] objects, bool isActive){
		for (int i = 0; i < objects.Length; i++) {
			objects [i].SetActive (isActive);
		}
	}

	public static void setUIButtonDisable(UIButton button){
		button.isEnabled = false;
	}

	/// <summary>
	/// What the main camera shows, in world units, less the paddings.
	/// </summary>
	public static Rect getWorldBoundary(float topPadding, float bottomPadding, float rightPadding, float leftPadding){
		Camera camera = Camera.main;
		Vector2 bottomLeft = camera.ScreenToWorldPoint (Vector3.zero);
		Vector2 topRight = camera.ScreenToWorldPoint (new Vector3 (Screen.width, Screen.height, 0));
		return new Rect (bottomLeft.x + leftPadding, bottomLeft.y + bottomPadding,
			topRight.x - bottomLeft.x - leftPadding - rightPadding, topRight.y - bottomLeft.y - topPadding - bottomPadding);
	}

	/// <summary>
	/// Scales the rect about its centre.
	/// </summary>
	public static Rect scaleRect(float scaleX, float scaleY, Rect rect){
		Vector2 center = rect.center;
		Rect result = new Rect (0, 0, rect.width * scaleX, rect.height * scaleY);
		result.center = center;
		return result;
	}

	/// <summary>
	/// The nearest point inside the rect.
	/// </summary>
	public static Vector3 getInBoundaryVector(Vector3 position, Rect rect){
		return new Vector3 (Mathf.Clamp (position.x, rect.xMin, rect.xMax), Mathf.Clamp (position.y, rect.yMin, rect.yMax), position.z);
	}

	public static Vector2 vector2(Vector3 vector){
		return new Vector2 (vector.x, vector.y);
	}

	/// <summary>
	/// The unit vector from "from" toward "to".
	/// </summary>
	public static Vector3 getNormalizedDirVector(Vector3 to, Vector3 from){
		return (to - from).normalized;
	}

	/// <summary>
	/// A random point at the given distance around the centre.
	/// </summary>
	public static Vector3 getCircumferencePos(Vector3 center, float radius){
		float angle = Random.Range (0f, 360f) * Mathf.Deg2Rad;
		return center + new Vector3 (Mathf.Cos (angle), Mathf.Sin (angle), 0) * radius;
	}
}
