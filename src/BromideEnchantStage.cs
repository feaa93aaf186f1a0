/*
 * Plays the enhance animation. The material cards spin outward in a ring around the target card,
 * slow down, and are then pulled in one at a time and hidden. setActive builds the cards and
 * starts the sequence. Update moves it through PHASE_00, PHASE_01 and PHASE_02 to FINISH, one step
 * each frame. Only after FINISH does the exit button hand the enhanced card and the earlier card
 * to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BromideEnchantStage : common_Controller
{
	public static readonly string PREFAB_NAME = "23_5_EnchantStage";

	private enum Progress {
		NONE,
		PHASE_00,
		PHASE_01,
		PHASE_02,
		FINISH
	}

	private Progress progress;

	public GameObject objectTargetCard;
	public GameObject prefabMaterialCard;
	public GameObject parentMaterial;
	public Animator animator;
	public ParticleSystem[] particleEffect;
	public GameObject enchantSuccessEffect;


	public AudioClip audioEnchant01, audioEnchant02, audioEnchant03, audioEnchantFinish;


	private CardInfo targetCard;		// 強化されたカード
	private CardInfo beforeCard;		// 強化パラメタUP元カード
	private List<GameObject> materialCardList;
	private int numMaterials;
	private float targetCardRotation;
	private float rotation;
	private float[] length;
	private Vector3 tempVec3;

	private float baseAngle;		// 最初のカードの配置角度

	private float BASE_SPEED_ROTATION = 20f;	// 飛翔時の回転スピード
	private float BASE_SPEED_LENGTH = 9f;	// 飛翔時の、中央からの距離加算スピード
	private float addRoll = 0f;
	private float addLength = 0f;

	private int counter;
	private int playAnimation;

	private Action<CardInfo, CardInfo> onFinish;

	private void Awake()
	{
		materialCardList = new List<GameObject>();
		progress = Progress.NONE;
	}

	public void setActive(CardInfo in_target, CardInfo in_before, List<CardInfo> in_material, Action<CardInfo, CardInfo> in_funcFinish)
	{
		onFinish = in_funcFinish;

		callBackButton(false);
		this.hideBackButton();

		targetCard = in_target;
		beforeCard = in_before;

		enchantSuccessEffect.SetActive(false);

		numMaterials = 0;

		for (int ii = 0; ii < in_material.Count; ++ii)
		{
			// Slots with seq_id 0 are skipped. Materials that remain are numbered in order, so
			// numMaterials also indexes materialCardList and length.
			if (in_material [ii].seq_id != 0)
			{
				GameObject newMaterial = GameObject.Instantiate(prefabMaterialCard, Vector3.zero, Quaternion.identity) as GameObject;
				setParent_Object(parentMaterial.transform, newMaterial.transform);
				newMaterial.GetComponent<BromideMakeCardOne>().setActive(in_material[ii], numMaterials++, this.gameObject);
				materialCardList.Add(newMaterial);
			}
		}
		objectTargetCard.GetComponent<BromideMakeCardOne>().setActive(targetCard, 0, this.gameObject);
		objectTargetCard.transform.localRotation = Quaternion.AngleAxis(90f, Vector3.up);

		// A random offset added to every card's angle, so the ring starts at a different
		// orientation each time.
		baseAngle = UnityEngine.Random.Range(0f, 1f) * 360f;

		rotation = 0f;
		length = new float[numMaterials];
		for (int ii = 0; ii < numMaterials; ++ii)
		{
			length[ii] = 0f;
		}

		addRoll = BASE_SPEED_ROTATION;
		addLength = BASE_SPEED_LENGTH;

		counter = 0;
		playAnimation = 1;
		StartCoroutine("changeAnimation");
		playSE(audioEnchant01);
		progress = Progress.PHASE_00;
	}

	private void Update()
	{
		switch (progress)
		{
		case Progress.NONE:
			break;
		case Progress.PHASE_00:
			{
				for (int ii = 0; ii < numMaterials; ++ii)
				{
					length[ii] += addLength;
				}
				rotation += addRoll;
				UpdateMaterialCardTransform();

				// All lengths grow together, so the first card stands for all of them. After 9
				// frames the length is 81, which exceeds 75.
				if (length[0] > 75f)
				{
					progress = Progress.PHASE_01;
				}
			}
			break;
			
		case Progress.PHASE_01:
			{
				int MAX_STEP = 40;

				// Over 40 frames the spin slows by 0.5 and the growth by 0.225 each frame,
				// reaching about zero. This adds about 175.5 more, giving a radius of about 256.5.
				addRoll -= BASE_SPEED_ROTATION/MAX_STEP;
				addLength -= BASE_SPEED_LENGTH/MAX_STEP;
				
				counter++;
				for (int ii = 0; ii < numMaterials; ++ii)
				{
					length[ii] += addLength;
				}
				rotation += addRoll;
				UpdateMaterialCardTransform();

				if (counter >= MAX_STEP)
				{
					progress = Progress.PHASE_02;
				}
			}
			break;

		case Progress.PHASE_02:
			{
				for (int ii = 0; ii < numMaterials; ++ii)
				{
					// Pulls in only the first card still beyond 45, by 40 per frame, so cards
					// collapse in index order. Each needs about 6 frames, going from about 256.5
					// to about 16.5.
					if (length[ii] > 45f)
					{
						length[ii] -= 40;
						break;
					}
					else
					{
						if (materialCardList [ii].activeSelf == true)
						{
							playAnimation = 2;
							StartCoroutine("changeAnimation");
							OccurParticle();

							materialCardList [ii].SetActive(false);
							playSE(audioEnchant02);
						}

						// Finishes once the loop reaches the last card without breaking, meaning
						// every card is at or below 45.
						if (ii >= (numMaterials-1))
						{
							enchantSuccessEffect.SetActive(true);
							playSE(audioEnchant03);
							progress = Progress.FINISH;
						}
					}
				}
				UpdateMaterialCardTransform();
			}
			break;
		case Progress.FINISH:
			break;
		}

		checkEnd();
	}

	private float getMaterialCardRotationAngle(int in_index, float in_addRoll)
	{
		// Spaces the cards evenly at 360/numMaterials degrees apart, adds the shared rotation,
		// converts to radians and adds baseAngle.
		return (360.0f/numMaterials * in_index + in_addRoll)/180f*Mathf.PI + baseAngle;
	}

	private void UpdateMaterialCardTransform()
	{
		for (int ii = 0; ii < numMaterials; ++ii)
		{
			float angle = getMaterialCardRotationAngle(ii, rotation);

			tempVec3 = materialCardList[ii].transform.localPosition;
			// At angle 0 the card sits directly below the centre, at (0, -length).
			tempVec3.x = -(Mathf.Sin(angle) * length[ii]);
			tempVec3.y = -(Mathf.Cos(angle) * length[ii]);
			tempVec3.z = 0;
			materialCardList[ii].transform.localPosition = tempVec3;
		}
	}

	private void OccurParticle()
	{
		for (int ii = 0; ii < particleEffect.Length; ++ii)
		{
			if (particleEffect[ii].isPlaying == false)
			{
				particleEffect[ii].gameObject.SetActive(true);
			}
			else
			{
				// A system that is already playing is stopped first, so Play restarts it from the
				// beginning.
				particleEffect[ii].Stop();
			}
			particleEffect[ii].Play();
		}
	}

	private IEnumerator changeAnimation()
	{
		animator.SetInteger("currentAnimation", playAnimation);
		
		// Holding the value for one frame and then resetting it to 0 makes the Animator parameter
		// act as a one-shot trigger.
		yield return 0;  

		animator.SetInteger("currentAnimation", 0);
	}

	private void OnExitButton()
	{
		if (onFinish != null)
		{
			if (progress == Progress.FINISH)
			{
				playSE(audioEnchantFinish);
				endFlg = true;
				// Moving back to NONE means further button presses do nothing after the first
				// callback.
				progress = Progress.NONE;
				onFinish(targetCard, beforeCard);
			}
		}
	}
}
