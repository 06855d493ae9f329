// Stand-in for IABAndroid (Prime31's Google Play in-app billing plugin for Android). Nothing can be bought here:
// purchaseProduct always answers unpaid. A few frames later (as the store's answer would come back) the answer
// "purchaseFailed" is sent, as a message, to each object whose scripts listen for it (the game's fc_ui has
// purchaseFailed / purchaseCanceled / purchaseSuccess01..06; the game registers no event or delegate).
// The one way to a paid answer is AnswerPaidNextPurchaseForTest(), which only a test's own call may use:
// the next purchase then answers "purchaseSuccess" + the product's number (e.g. ...buygold03 -> purchaseSuccess03)
// instead. No setting, environment variable or file can make it answer paid.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class IABAndroid
{
	// Frames between the purchase and its answer.
	internal const int answerDelayFrames = 3;

	private static bool paidNextTime;

	// For tests only, called by a test's own code: the next purchase answers paid (once).
	public static void AnswerPaidNextPurchaseForTest()
	{
		paidNextTime = true;
	}

	public static void purchaseProduct(string productId)
	{
		bool paid = paidNextTime;
		paidNextTime = false;
		Debug.Log("[billing] purchase " + productId + ": answers " + (paid ? "paid" : "unpaid"));
		GameObject go = new GameObject("IABAndroid answer");
		IABAndroidAnswer answer = go.AddComponent<IABAndroidAnswer>();
		answer.productId = productId;
		answer.paid = paid;
		answer.framesLeft = answerDelayFrames;
	}

	// The message a paid purchase of productId sends: "purchaseSuccess" and the digits the id ends with.
	internal static string SuccessMessage(string productId)
	{
		int i = productId.Length;
		while (i > 0 && char.IsDigit(productId[i - 1]))
			i--;
		return "purchaseSuccess" + productId.Substring(i);
	}

	internal static void Answer(string productId, bool paid)
	{
		string message = paid ? SuccessMessage(productId) : "purchaseFailed";
		Debug.Log("[billing] " + productId + ": " + message);
		// Each object with a script that has a method of that name gets the message once.
		List<GameObject> sent = new List<GameObject>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
		{
			MonoBehaviour mb = (MonoBehaviour)o;
			if (mb == null || sent.Contains(mb.gameObject))
				continue;
			bool listens = false;
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == message)
					listens = true;
			if (!listens)
				continue;
			sent.Add(mb.gameObject);
			mb.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Carries one purchase's answer over a few frames, then sends it and goes away.
public class IABAndroidAnswer : MonoBehaviour
{
	public string productId;
	public bool paid;
	public int framesLeft;

	public virtual void Update()
	{
		if (--framesLeft > 0)
			return;
		enabled = false;
		UnityEngine.Object.Destroy(gameObject);
		IABAndroid.Answer(productId, paid);
	}
}
