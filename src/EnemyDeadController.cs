/*
 * Once its sprite animation stops, the enemy object destroys itself, plays a death sound on a
 * separate temporary object and, if isBuilderTool is set, spawns one loot pickup where it stood.
 * IDs whose length is not 3 either try for a hero pickup or roll for a tool or coin.
 * Three-character IDs use a richer table of Diamond, Box1 or a tool. Each choice checks
 * GameController's unlock and level tables and the current team. The chosen item is handed to the
 * pickup through ToolController.m_SpriteName and the GameObject name.
 */
using System;
using UnityEngine;

public class EnemyDeadController : MonoBehaviour
{
	private tk2dSpriteAnimator m_Sprite;

	/// <summary>
	/// When false, the enemy only plays the sound and is removed; none of the loot code runs.
	/// </summary>
	public bool isBuilderTool = false;

	private GameObject m_Hero;

	private HeroController m_HeroController;

	private SenceController m_SenceController;

	private GameObject m_Tool;

	private ToolController m_ToolController;

	private Vector3 m_Pos;

	private Transform m_HeroTransform;

	private HeroSubController m_HeroSubController;

	private GameObject[] m_ToolHero;

	/// <summary>
	/// Only its length is read here: exactly 3 characters selects the second loot table. With
	/// isBuilderTool set, a null ID throws when Length is read.
	/// </summary>
	public string m_EnemyID;

	/// <summary>
	/// Looks up "Main Camera" and "Hero" by name, so both must exist when this starts, or
	/// GetComponent on the missing object throws. Update relies on m_Sprite and m_HeroController
	/// cached here.
	/// </summary>
	private void Start()
	{
		this.m_Sprite = base.GetComponent<tk2dSpriteAnimator>();
		this.m_SenceController = GameObject.Find("Main Camera").GetComponent<SenceController>();
		this.m_Hero = GameObject.Find("Hero");
		this.m_HeroController = this.m_Hero.GetComponent<HeroController>();
	}

	private void Update()
	{
		// If no clip is playing on the first Update, the object is removed at once, so the death
		// animation must already be running when this component starts.
		if (!this.m_Sprite.Playing)
		{
			// Destroy is deferred to the end of the frame, so the rest of this Update still runs
			// and m_Sprite.transform can still be read below.
			UnityEngine.Object.Destroy(base.gameObject);
			// The sound is played from a new object so it is not cut off when this one is
			// destroyed. That object is destroyed after the clip's length in seconds.
			AudioSource audioSource = new GameObject("AudioPlayer").AddComponent<AudioSource>();
			audioSource.clip = (Resources.Load("Audio/dead") as AudioClip);
			audioSource.volume = GameController.effectVolume;
			audioSource.Play();
			UnityEngine.Object.Destroy(audioSource.gameObject, audioSource.clip.length);
			if (this.isBuilderTool)
			{
				// The position is captured once, and every pickup is spawned at its x and y with z
				// fixed at -0.99.
				this.m_Pos = this.m_Sprite.transform.position;
				if (this.m_EnemyID.Length != 3)
				{
					// Range's int upper bound is exclusive, so the roll is 0..team size: a hero drop is
					// tried with chance 1/(team size+1), e.g. 1 in 4 with 3 team members.
					if (UnityEngine.Random.Range(0, this.m_HeroController.m_Team.Count + 1) == 0)
					{
						bool canDropHero = true;
						// Picks a candidate hero ID from 0 to 14, kept as a string to build the
						// dictionary keys and sprite prefixes.
						string heroID = UnityEngine.Random.Range(0, 15).ToString();
						// A hero is only offered if its unlock entry reads "1"; otherwise the drop
						// falls back to a coin.
						if (GameController.m_HeroUnLock["HeroUnLock" + heroID].ToString() == "1")
						{
							// The player's own hero is never offered again.
							if (heroID == this.m_HeroController.m_HeroID)
							{
								canDropHero = false;
							}
							for (int i = 0; i < this.m_HeroController.m_Team.Count; i++)
							{
								// Each team entry names a scene object with a child "Hero". A
								// candidate already in the team is rejected.
								this.m_HeroTransform = GameObject.Find(this.m_HeroController.m_Team[i].ToString()).transform.Find("Hero");
								this.m_HeroSubController = this.m_HeroTransform.GetComponent<HeroSubController>();
								if (this.m_HeroSubController.m_HeroID == heroID)
								{
									canDropHero = false;
									break;
								}
							}
							// Hero pickups already lying on the ground are also checked. The
							// trailing underscore in the prefix keeps hero 1 ("Hero_1_") from
							// matching hero 12 ("Hero_12_3").
							this.m_ToolHero = GameObject.FindGameObjectsWithTag("Tool_Hero");
							for (int j = 0; j < this.m_ToolHero.Length; j++)
							{
								this.m_ToolController = this.m_ToolHero[j].transform.Find("Hero").gameObject.GetComponent<ToolController>();
								if (this.m_ToolController.m_SpriteName.StartsWith("Hero_" + heroID + "_"))
								{
									canDropHero = false;
									break;
								}
							}
						}
						else
						{
							canDropHero = false;
						}
						// Any rejection above turns the hero attempt into a plain coin, so a hero
						// slot never yields nothing.
						if (canDropHero)
						{
							// The outer pickup gets the sprite "HeroZhao", and its child "Hero"
							// gets "Hero_<id>_<level>", e.g. "Hero_4_2" for hero 4 at level 2.
							this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
							this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
							this.m_ToolController.m_SpriteName = "HeroZhao";
							this.m_ToolController = this.m_Tool.transform.Find("Hero").gameObject.GetComponent<ToolController>();
							this.m_ToolController.m_SpriteName = "Hero_" + heroID + "_" + GameController.m_HeroLevel["HeroLevel" + heroID].ToString();
						}
						else
						{
							this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ToolCoin"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
							this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
							this.m_ToolController.m_SpriteName = "Coin";
							this.m_Tool.name = "Coin";
						}
					}
					else
					{
						// Range(0, 100) yields 0..99, so 10 of 100 values (10%) try for a tool and
						// the rest give a coin. With 3 team members, that is 3/4 × 10% = 7.5% per
						// kill.
						int itemRoll = UnityEngine.Random.Range(0, 100);
						if (itemRoll >= 0 && itemRoll <= 9)
						{
							// Yields 1..10, one per tool name in the chain below.
							int toolIndex = UnityEngine.Random.Range(1, 11);
							if (GameController.m_ToolUnLock["ToolUnLock" + toolIndex].ToString() == "1")
							{
								this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
								this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
								// The chained assignment gives the sprite name and the GameObject
								// name the same string.
								if (toolIndex == 1)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Box");
								}
								else if (toolIndex == 2)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Xlb");
								}
								else if (toolIndex == 3)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Dlw");
								}
								else if (toolIndex == 4)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Sj");
								}
								else if (toolIndex == 5)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Xcq");
								}
								else if (toolIndex == 6)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Zd");
								}
								else if (toolIndex == 7)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Gtdp");
								}
								else if (toolIndex == 8)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Dxq");
								}
								else if (toolIndex == 9)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Coins2");
								}
								else if (toolIndex == 10)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Lbx");
								}
							}
							else
							{
								// A locked tool is replaced by a coin rather than skipped.
								this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ToolCoin"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
								this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
								this.m_ToolController.m_SpriteName = "Coin";
								this.m_Tool.name = "Coin";
							}
						}
						else
						{
							this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/ToolCoin"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
							this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
							this.m_ToolController.m_SpriteName = "Coin";
							this.m_Tool.name = "Coin";
						}
					}
				}
				else
				{
					// Random.value lies in 0..1 inclusive, so about 25% gives a Diamond, 25% Box1,
					// and the remaining half, including exactly 1, falls through to the item roll.
					float bossLootRoll = UnityEngine.Random.value;
					if (bossLootRoll >= 0f && bossLootRoll < 0.25)
					{
						this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
						// Pickups from this table are drawn at 1.5× scale, except an unlocked tool
						// below, which keeps the prefab's scale.
						this.m_Tool.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
						this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Diamond");
					}
					else if (bossLootRoll >= 0.25 && bossLootRoll < 0.5)
					{
						this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
						this.m_Tool.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
						this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Box1");
					}
					else
					{
						// Half of drops reach this roll and 10% of those try for a tool, so about
						// 5% overall. The rest become Box1.
						int bossItemRoll = UnityEngine.Random.Range(0, 100);
						if (bossItemRoll >= 0 && bossItemRoll <= 9)
						{
							int bossToolIndex = UnityEngine.Random.Range(1, 11);
							if (GameController.m_ToolUnLock["ToolUnLock" + bossToolIndex].ToString() == "1")
							{
								this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
								this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
								if (bossToolIndex == 1)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Box");
								}
								else if (bossToolIndex == 2)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Xlb");
								}
								else if (bossToolIndex == 3)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Dlw");
								}
								else if (bossToolIndex == 4)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Sj");
								}
								else if (bossToolIndex == 5)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Xcq");
								}
								else if (bossToolIndex == 6)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Zd");
								}
								else if (bossToolIndex == 7)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Gtdp");
								}
								else if (bossToolIndex == 8)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Dxq");
								}
								else if (bossToolIndex == 9)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Coins2");
								}
								else if (bossToolIndex == 10)
								{
									this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Lbx");
								}
							}
							else
							{
								// In this table a locked tool falls back to a scaled Box1 instead
								// of a coin.
								this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
								this.m_Tool.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
								this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
								this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Box1");
							}
						}
						else
						{
							// The 90% branch of the item roll also yields Box1, giving Box1 about
							// 25% + 45% of these drops before counting locked tools.
							this.m_Tool = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Tool1"), new Vector3(this.m_Pos.x, this.m_Pos.y, -0.99f), Quaternion.identity);
							this.m_Tool.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
							this.m_ToolController = this.m_Tool.GetComponent<ToolController>();
							this.m_ToolController.m_SpriteName = (this.m_Tool.name = "Box1");
						}
					}
				}
			}
		}
	}
}
