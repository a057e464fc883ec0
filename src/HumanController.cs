/*
 * Switches a character's Animator between base values 0–2 and special values through the
 * Animation_int parameter. Start either plays one given special value once (DefaultAnim above 2)
 * or calls ChangeAnim on a random repeating timer. Each call starts SpecialAnim, which sets a
 * special value, waits GetWaitDuration, then picks a different base value. DefaultAnim holds the
 * current value across these steps.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class HumanController : MonoBehaviour {

	public int DefaultAnim;
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		if(DefaultAnim > 2)
		{
			StartCoroutine(SpecialAnim(DefaultAnim));
		}
		else 
		{
			// Random.Range with ints excludes the maximum, so the first call comes after 1–5
			// seconds and later calls every 5–9 seconds.
			int startInvoke = UnityEngine.Random.Range(1, 6);
			int changeAnimInvoke = UnityEngine.Random.Range(5, 10);
			InvokeRepeating("ChangeAnim", startInvoke, changeAnimInvoke);
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	private void ChangeAnim()
	{
		int? selectedAnim = null;
		if (DefaultAnim > 2){
			selectedAnim = DefaultAnim;
		}
		
		if (gameObject.active) {
			StartCoroutine( SpecialAnim(selectedAnim) );
		}
		
	}



	public IEnumerator SpecialAnim(int? selectedAnim = null)
	{
		List<int> choices = new List<int >() {3,5,7};
		int animInt = selectedAnim == null ? choices[UnityEngine.Random.Range(0, choices.Count)] : (int)selectedAnim;
		DefaultAnim = animInt;
		anim.SetInteger("Animation_int", DefaultAnim);
		yield return new WaitForSeconds(GetWaitDuration(DefaultAnim));


		if(DefaultAnim == 6)
		{
			anim.SetFloat("Speed_f",1.0f);
		}
		else if(DefaultAnim == 8 || DefaultAnim == 9 )
		{
			anim.SetInteger("Animation_int",DefaultAnim);
		}
		else
		{
			choices = new List<int >() {0,1,2};
			// Removing the current value leaves two choices; a value outside 0–2 removes nothing
			// and leaves three.
			choices.Remove(DefaultAnim);
			animInt = choices[UnityEngine.Random.Range(0, choices.Count)];
			DefaultAnim = animInt;
			anim.SetInteger("Animation_int", DefaultAnim);
		}
		yield return new WaitForSeconds(0.0f);
	}

	private float GetWaitDuration (int animInt)
	{
		float waitTime = 0.0f;
		switch (animInt)
		{
			case 3:
					case 5:
						case 7:
					waitTime = 1.00f;
			break;
			
		}

		return waitTime;
	}

}
