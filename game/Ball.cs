/*
 * Runs a kicked ball: after a short delay it launches with a velocity nudged by a random choice
 * that depends on the stage, reports the kick and its first bounces to the game controller, and
 * keeps a ground shadow under it. Start holds the ball still with colliders off, waits, picks one
 * of fifteen lateral and distance offsets, then kicks and turns the colliders back on a moment
 * later. Collisions and the per-frame timer in Update decide which bounces are reported and how
 * strongly.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Ball : MonoBehaviour
{
	public float kickArc;
	public float kickDistance;
	public float kickLateral;
	private GameObject shadow;
	private GameVars gameVars;
	private GameController gameController;
	/// <summary>
	/// Starts at 3 s so the first collision after the kick finds more than bounceTime elapsed and,
	/// having grown past 3, reports the stronger bounce.
	/// </summary>
	private float bounceTimer = 3f;
	private float bounceTime = 0.75f;
	private int maxBounces = 2;
	private int numBounces;

	public virtual System.Collections.IEnumerator Start()
	{
		gameVars = (GameVars)(GameObject.Find("GameVars")).GetComponent(typeof(GameVars));
		gameController = (GameController)(GameObject.Find("GameController")).GetComponent(typeof(GameController));
		shadow = GameObject.Find("BallShadow");
		// Colliders stay off and the body kinematic until the kick, so nothing can hit or move the
		// ball while it waits.
		gameObject.GetComponent<CapsuleCollider>().enabled = false;
		gameObject.GetComponent<SphereCollider>().enabled = false;
		gameObject.GetComponent<Rigidbody>().isKinematic = true;
		if ((gameVars.tackles + gameVars.tds) > 0)
		{
			yield return new WaitForSeconds(0.7f);
		}
		else
		{
			yield return new WaitForSeconds(1.2f);
		}
		// kick randomizer
		float randomLateralAlterer = -0.5f;
		float randomDistanceAlterer = -0.55f;
		int randomAlterationNum = 0;
		// Random.Range with ints excludes its upper bound, so the draw is 1 to 15 from stage 10, 5
		// to 15 from stage 6, 9 to 15 from stage 3, and 10 to 15 below that.
		if (gameVars.currentStage.num >= 10)
		{
			randomAlterationNum = Random.Range(1, 16);
		}
		else
		{
			if (gameVars.currentStage.num >= 6)
			{
				randomAlterationNum = Random.Range(5, 16);
			}
			else
			{
				if (gameVars.currentStage.num >= 3)
				{
					randomAlterationNum = Random.Range(9, 16);
				}
				else
				{
					if (gameVars.currentStage.num >= 2)
					{
						randomAlterationNum = Random.Range(10, 16);
					}
					else
					{
						randomAlterationNum = Random.Range(10, 16);
					}
				}
			}
		}
		// Outcomes 1 to 4 add 0.2 to distance, 5 to 8 add nothing, 9 to 13 subtract 0.5 and 14 to
		// 15 subtract 0.55, each with its own lateral shift; lower stages can only draw from the
		// shorter groups. Every value from 1 to 15 sets its own pair, and the starting values
		// match outcome 14.
		if (randomAlterationNum == 1)
		{
			randomLateralAlterer = -1.3f;
			randomDistanceAlterer = 0.2f;
		}
		else
		{
			if (randomAlterationNum == 2)
			{
				randomLateralAlterer = -0.75f;
				randomDistanceAlterer = 0.2f;
			}
			else
			{
				if (randomAlterationNum == 3)
				{
					randomLateralAlterer = -0.25f;
					randomDistanceAlterer = 0.2f;
				}
				else
				{
					if (randomAlterationNum == 4)
					{
						randomLateralAlterer = 1.2f;
						randomDistanceAlterer = 0.2f;
					}
					else
					{
						if (randomAlterationNum == 5)
						{
							randomLateralAlterer = -0.75f;
							randomDistanceAlterer = 0;
						}
						else
						{
							if (randomAlterationNum == 6)
							{
								randomLateralAlterer = -0.45f;
								randomDistanceAlterer = 0;
							}
							else
							{
								if (randomAlterationNum == 7)
								{
									randomLateralAlterer = 0.75f;
									randomDistanceAlterer = 0;
								}
								else
								{
									if (randomAlterationNum == 8)
									{
										randomLateralAlterer = 1f;
										randomDistanceAlterer = 0;
									}
									else
									{
										if (randomAlterationNum == 9)
										{
											randomLateralAlterer = -1.3f;
											randomDistanceAlterer = -0.5f;
										}
										else
										{
											if (randomAlterationNum == 10)
											{
												randomLateralAlterer = -0.75f;
												randomDistanceAlterer = -0.5f;
											}
											else
											{
												if (randomAlterationNum == 11)
												{
													randomLateralAlterer = -0.25f;
													randomDistanceAlterer = -0.5f;
												}
												else
												{
													if (randomAlterationNum == 12)
													{
														randomLateralAlterer = 0.75f;
														randomDistanceAlterer = -0.5f;
													}
													else
													{
														if (randomAlterationNum == 13)
														{
															randomLateralAlterer = 1.2f;
															randomDistanceAlterer = -0.5f;
														}
														else
														{
															if (randomAlterationNum == 14)
															{
																randomLateralAlterer = -0.5f;
																randomDistanceAlterer = -0.55f;
															}
															else
															{
																if (randomAlterationNum == 15)
																{
																	randomLateralAlterer = 1f;
																	randomDistanceAlterer = -0.55f;
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// kick the ball
		gameObject.GetComponent<Rigidbody>().isKinematic = false;
		// Distance is negated so the ball travels toward negative z; with kickDistance 10 and
		// outcome 4 the z velocity is -10.2 and the lateral speed kickLateral + 1.2.
		gameObject.GetComponent<Rigidbody>().velocity = new Vector3(kickLateral + randomLateralAlterer, kickArc, (kickDistance + randomDistanceAlterer) * -1);
		gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(200, 100, 100));
		gameController.BallKicked();
		// Colliders come back 0.25 s after launch, which keeps them off while the ball leaves its
		// starting spot.
		yield return new WaitForSeconds(0.25f);
		gameObject.GetComponent<CapsuleCollider>().enabled = true;
		gameObject.GetComponent<SphereCollider>().enabled = true;
	}

	public virtual void OnTriggerEnter(Collider theObject)
	{
		gameObject.GetComponent<ParticleSystem>().Stop();
	}

	public virtual void OnCollisionEnter(Collision theObject)
	{
		gameObject.GetComponent<ParticleSystem>().Stop();
		// A bounce is reported only when more than 0.75 s have passed since the last reported one
		// and fewer than two have been reported; others still stop the particles but are otherwise
		// ignored.
		if (!((bounceTimer <= bounceTime) || (numBounces >= maxBounces)))
		{
			numBounces++;
			float powerPercent = 0.35f;
			// Power is 0.9 when more than 3 s have passed since the last reported bounce, else
			// 0.35.
			if (!(bounceTimer <= 3f))
			{
				powerPercent = 0.9f;
			}
			gameController.BallBounced(powerPercent);
			bounceTimer = 0;
		}
	}

	public virtual void Update()
	{
		float scale;
		{
			Vector3 shadowPosition = shadow.transform.position;
			shadowPosition.x = transform.position.x;
			shadow.transform.position = shadowPosition;
			shadowPosition = shadow.transform.position;
			shadowPosition.z = transform.position.z;
			shadow.transform.position = shadowPosition;
			// The shadow follows the ball in x and z and grows with height: 10 units above it the
			// scale is 0.2, level with it 0.08.
			scale = (transform.position.y - shadow.transform.position.y) * 0.012f + 0.08f;
			shadow.transform.localScale = new Vector3(scale, scale, scale);
		}
		bounceTimer += Time.deltaTime;
	}
}
