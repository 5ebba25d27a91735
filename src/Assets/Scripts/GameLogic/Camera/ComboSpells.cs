/*
 * Drives the spell camera effect. Each cast passed to Combo becomes a ComboSpell that drifts the
 * main camera toward its caster and renders the caster and any attached objects through a second
 * freeze camera. When ten casts are already active, the next cast turns the whole set into a
 * combo: every cast's shot is laid out on an arc around its caster and accumulated through a blur
 * pass. While casts are active the main camera renders into an off-screen texture. OnPostRender
 * advances the casts, composites the frame, and calls Finish once all casts are done, after which
 * a CameraTransition eases the main camera back and the component disables itself.
 */
using Assets.Scripts.Battle;
using LBE.Utils;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.UnityEx;
using System;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Camera
{
	internal class ComboSpells : MonoBehaviour
	{
		/// <summary>
		/// One registered cast: its caster, its attached objects, its timing, the main-camera drift
		/// poses and the freeze-camera framing.
		/// </summary>
		private class ComboSpell
		{
			/// <summary>
			/// Serves both as the lead time before the end at which a combo cast starts sliding out
			/// and as the length of that slide.
			/// </summary>
			private const float moveTimeThreshold = 0.2f;

			public float angleOffset;

			public float distance;

			public LogicObj owner;

			/// <summary>
			/// Index 0 is the owner, added by the constructor; Freeze depends on this and starts at
			/// index 1.
			/// </summary>
			private CompactArray<GameObject> targets = new CompactArray<GameObject>();

			private float rightOffset;

			/// <summary>
			/// Elapsed time over duration, clamped at 1; it drives both the camera drift and the
			/// shot framing.
			/// </summary>
			private float rate;

			private Transform mainCamera;

			private Transform freezeCamera;

			private float timeAccumulated;

			private float duration;

			private bool freezed;

			private bool combo;

			/// <summary>
			/// Layer the targets sit on between renders; SetLayer compares against it, so it must
			/// match what was last applied.
			/// </summary>
			private int layer;

			private bool movingOut;

			private float movedTime;

			private Vector3 initialCameraPosition;

			private Vector3 initialCameraForward;

			private Vector3 targetCameraPosition;

			private Vector3 targetCameraForward;

			public float TimeLeft
			{
				get
				{
					return this.duration - this.timeAccumulated;
				}
			}

			public ComboSpell(Transform mainCamera, Transform freezeCamera, LogicObj owner, float duration, bool combo)
			{
				this.mainCamera = mainCamera;
				this.freezeCamera = freezeCamera;
				this.owner = owner;
				this.duration = duration;
				this.timeAccumulated = 0f;
				// SetCombo runs before AddTarget so the owner lands on the right layer and,
				// outside a combo, gets its BigSpellScale.
				this.SetCombo(combo);
				this.AddTarget(owner.Go);
				this.initialCameraPosition = mainCamera.position;
				this.initialCameraForward = mainCamera.forward;
				// The drift is 3% of the camera-to-owner vector, capped at 1 unit: an owner 20
				// units away gives a 0.6 move, while 50 units away gives 1.5, cut to 1.
				Vector3 move = 0.03f * (owner.Go.transform.position - this.initialCameraPosition);
				float maxMove = 1f;
				if (move.magnitude > maxMove)
				{
					move.Normalize();
					move *= maxMove;
				}
				this.targetCameraPosition = this.initialCameraPosition + move;
				// If the owner stands at the camera position, the move is zero and so is this
				// forward vector.
				this.targetCameraForward = (this.targetCameraPosition - this.initialCameraPosition).normalized;
			}

			/// <summary>
			/// Places go on the cast's current layer. Outside a combo it also gets a BigSpellScale:
			/// the owner's lasts 0.2 s past the cast, and other objects copy the owner's scale when
			/// the owner has one.
			/// </summary>
			public void AddTarget(GameObject go)
			{
				this.targets.Add(go);
				go.SetLayerRecursively(this.layer);
				if (this.layer != BattleObserveCamAI.DefaultLayer)
				{
					BigSpellScale bigSpellScale = go.AddComponent<BigSpellScale>();
					GameObject ownerGo = this.owner.Go;
					if (go == ownerGo)
					{
						bigSpellScale.duration = this.duration + 0.2f;
					}
					else
					{
						BigSpellScale ownerScale = ownerGo.GetComponent<BigSpellScale>();
						if (ownerScale != null)
						{
							bigSpellScale.Copy(ownerScale);
						}
					}
				}
			}

			/// <summary>
			/// Only the newest cast's version is called each frame. Position blends by rate, but
			/// forward blends by a fifth of it: at rate 0.5 the camera is halfway there yet turned
			/// only 10% toward the target.
			/// </summary>
			public void UpdateCamera()
			{
				if (this.rate < 1f)
				{
					this.mainCamera.position = this.initialCameraPosition * (1f - this.rate) + this.targetCameraPosition * this.rate;
					float forwardRate = this.rate * 0.2f;
					this.mainCamera.forward = this.initialCameraForward * (1f - forwardRate) + this.targetCameraForward * forwardRate;
				}
			}

			/// <summary>
			/// Returns true until rate reaches 1. maxTimeLeft is the largest TimeLeft over all
			/// casts, so combo casts begin sliding out together when the whole set is within 0.2 s
			/// of its end.
			/// </summary>
			public bool Update(float maxTimeLeft)
			{
				this.timeAccumulated += UnityEngine.Time.deltaTime;
				if (this.rate < 1f)
				{
					this.rate = this.timeAccumulated / this.duration;
					if (this.rate >= 1f)
					{
						this.rate = 1f;
					}
				}
				else if (this.combo)
				{
					// This runs only on frames after rate was already 1, so a combo cast freezes
					// one frame after it completes.
					this.Freeze();
				}
				if (this.combo)
				{
					if (this.movingOut)
					{
						this.movedTime += UnityEngine.Time.deltaTime;
						if (this.movedTime > moveTimeThreshold)
						{
							this.rightOffset = -10f;
						}
						else if (this.movedTime > 0f)
						{
							// A linear slide from 0 to -2 over 0.2 s: a movedTime of 0.1 gives -1.
							// Past 0.2 s the offset jumps to -10.
							this.rightOffset = this.movedTime / moveTimeThreshold * -2f;
						}
						else
						{
							this.rightOffset = 0f;
						}
					}
					else
					{
						// Slide-out starts when the whole set is nearly done or when this cast has
						// used up its own duration.
						float timeLeft = this.duration - this.timeAccumulated;
						if (timeLeft > 0f)
						{
							if (maxTimeLeft < moveTimeThreshold)
							{
								this.movingOut = true;
							}
						}
						else
						{
							this.movingOut = true;
						}
					}
				}
				return this.rate < 1f;
			}

			/// <summary>
			/// Combo casts use the default layer, others the freezing layer. Switching to combo
			/// therefore also strips BigSpellScale through SetLayer.
			/// </summary>
			public void SetCombo(bool combo)
			{
				this.combo = combo;
				this.SetLayer(combo ? BattleObserveCamAI.DefaultLayer : BattleObserveCamAI.FreezingLayer);
			}

			/// <summary>
			/// Runs once per cast. The owner is frozen through its EffectComp when it has one; the
			/// other targets go through the effect manager.
			/// </summary>
			public void Freeze()
			{
				if (!this.freezed)
				{
					this.freezed = true;
					EffectComp effectComp = this.owner.GetComp(LogicObjCompID.COMPID_EFFECT) as EffectComp;
					if (null != effectComp)
					{
						effectComp.FreezingInvoke(true);
					}
					int count = this.targets.Count;
					for (int i = 1; i < count; i++)
					{
						LittleEmpire2.App.Game.EffectMgr.Freezing(this.targets.Get(i), true);
					}
				}
			}

			/// <summary>
			/// In a combo the freeze camera sits on an arc: angleOffset rotates the owner's forward
			/// about the vertical axis. The look point is shifted sideways by sin(angle) times
			/// distance, so 30 degrees at distance 7.9 puts it 3.95 units to the owner's right.
			/// Otherwise the freeze camera copies the main camera's pose.
			/// </summary>
			public void Render(RenderTexture targetTexture)
			{
				if (this.owner != null)
				{
					if (this.combo)
					{
						Transform ownerTransform = this.owner.Go.transform;
						float angle = this.angleOffset / 180f * Mathf.PI;
						Vector3 arcDirection = Quaternion.Euler(0f, this.angleOffset, 0f) * ownerTransform.forward;
						Vector3 sideOffset = ownerTransform.right * this.rightOffset;
						Vector3 arcPoint = ownerTransform.position + arcDirection * this.distance + sideOffset;
						Vector3 lookPoint = ownerTransform.position + ownerTransform.right * (float)Math.Sin((double)angle) * this.distance + sideOffset;
						Vector3 cameraFrom = arcPoint + new Vector3(0f, 2f, 0f);
						Vector3 cameraTo = arcPoint + new Vector3(0f, 0.5f, 0f);
						Vector3 lookFrom = lookPoint + new Vector3(0f, 0.5f, 0f);
						Vector3 lookTo = lookPoint + new Vector3(0f, 0.6f, 0f);
						// As rate goes from 0 to 1, the camera lowers from 2 to 0.5 units above
						// the arc point and the look target rises from 0.5 to 0.6.
						this.freezeCamera.position = cameraFrom + (cameraTo - cameraFrom) * this.rate;
						this.freezeCamera.LookAt(lookFrom + (lookTo - lookFrom) * this.rate);
					}
					else
					{
						this.freezeCamera.position = this.mainCamera.position;
						this.freezeCamera.forward = this.mainCamera.forward;
					}
				}
				// Targets move to the freezing layer only for this render and then return to their
				// own layer. A null targetTexture renders to the screen.
				this.SetTargetsLayer(BattleObserveCamAI.FreezingLayer);
				UnityEngine.Camera freezeCam = this.freezeCamera.GetComponent<UnityEngine.Camera>();
				freezeCam.targetTexture = targetTexture;
				freezeCam.Render();
				this.SetTargetsLayer(this.layer);
			}

			private void SetTargetsLayer(int layer)
			{
				int count = this.targets.Count;
				for (int i = 0; i < count; i++)
				{
					GameObject target = this.targets.Get(i);
					if (target != null)
					{
						target.SetLayerRecursively(layer);
					}
				}
			}

			public void Clear()
			{
				this.SetLayer(BattleObserveCamAI.DefaultLayer);
			}

			/// <summary>
			/// Acts only on a change. Moving to the default layer also destroys each target's
			/// BigSpellScale, which is how Clear and a switch to combo remove the scaling.
			/// </summary>
			public void SetLayer(int layer)
			{
				if (this.layer != layer)
				{
					this.layer = layer;
					bool toDefault = layer == BattleObserveCamAI.DefaultLayer;
					int count = this.targets.Count;
					for (int i = 0; i < count; i++)
					{
						GameObject target = this.targets.Get(i);
						if (target != null)
						{
							target.SetLayerRecursively(layer);
							if (toDefault)
							{
								BigSpellScale scale = target.GetComponent<BigSpellScale>();
								if (scale != null)
								{
									UnityEngine.Object.Destroy(scale);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Eases the main camera back to the pose captured at construction; Reset keeps that pose.
		/// Running stays false until Start names a camera.
		/// </summary>
		private class CameraTransition
		{
			private Transform mainCamera;

			private float rate;

			private Vector3 initialCameraPosition;

			private Vector3 initialCameraForward;

			private Vector3 targetCameraPosition;

			private Vector3 targetCameraForward;

			public bool Running
			{
				get
				{
					return this.mainCamera != null;
				}
			}

			public CameraTransition(Transform mainCamera)
			{
				this.targetCameraPosition = mainCamera.position;
				this.targetCameraForward = mainCamera.forward;
			}

			public void Reset()
			{
				this.mainCamera = null;
			}

			public void Start(Transform mainCamera)
			{
				this.rate = 0f;
				this.mainCamera = mainCamera;
				this.initialCameraPosition = mainCamera.position;
				this.initialCameraForward = mainCamera.forward;
			}

			public bool Update()
			{
				// Rate grows by 1.5 per second, so the return takes about 0.67 s. Forward moves
				// only 80% of the way by rate, and at rate 1 the method returns true without
				// writing the camera.
				this.rate += UnityEngine.Time.deltaTime * 1.5f;
				if (this.rate < 1f)
				{
					this.mainCamera.position = this.initialCameraPosition * (1f - this.rate) + this.targetCameraPosition * this.rate;
					float forwardRate = this.rate * 0.8f;
					this.mainCamera.forward = this.initialCameraForward * (1f - forwardRate) + this.targetCameraForward * forwardRate;
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Combo checks the count before adding, so the eleventh and later concurrent casts form a
		/// combo.
		/// </summary>
		private const int minCombo = 10;

		/// <summary>
		/// Tint for the plain composite; color2 is used once a combo has succeeded.
		/// </summary>
		private readonly Color color1 = new Color(0f, 0f, 0f, 0.6f);

		private readonly Color color2 = new Color(0f, 0f, 0f, 0.85f);

		public float blurAmount = 0.95f;

		private CompactArray<ComboSpell> items = new CompactArray<ComboSpell>();

		public bool extraBlur;

		private RenderTexture accumTexture;

		/// <summary>
		/// Receives the main camera's output during a session; in a combo it also holds the blurred
		/// accumulation shown on screen.
		/// </summary>
		private RenderTexture accumTexture2;

		private Material blurMaterial;

		private Material material;

		/// <summary>
		/// Makes the next combo frame copy rather than blend, so no old content leaks in.
		/// </summary>
		private bool firstComboBlur;

		private Transform mainCamera;

		private Transform freezeCamera;

		private bool comboSuccess;

		private RenderTexture previousRt;

		/// <summary>
		/// Set to null by OnDisable, so the next session rebuilds it from the camera pose at that
		/// time.
		/// </summary>
		private CameraTransition finishedItem;

		public void Initiate(GameObject mainCamera, GameObject freezeCamera)
		{
			this.mainCamera = mainCamera.transform;
			this.freezeCamera = freezeCamera.transform;
		}

		/// <summary>
		/// Returns whether the cast joined a combo. A combo cast lays out every active cast again,
		/// while a plain cast resets the freeze camera to the main camera's pose.
		/// </summary>
		public bool Combo(LogicObj owner, float duration)
		{
			if (this.items.IsEmpty)
			{
				this.PrepareStart();
			}
			bool inCombo = this.items.Count >= minCombo;
			this.items.Add(new ComboSpell(this.mainCamera, this.freezeCamera, owner, duration, inCombo));
			if (inCombo)
			{
				this.ComboSuccess();
			}
			else
			{
				this.freezeCamera.position = this.mainCamera.position;
				this.freezeCamera.forward = this.mainCamera.forward;
			}
			if (this.material == null)
			{
				this.material = new Material(Shader.Find("Custom/ComboSpell"));
				this.material.hideFlags = HideFlags.HideAndDontSave;
			}
			this.material.color = (this.comboSuccess ? this.color2 : this.color1);
			return inCombo;
		}

		/// <summary>
		/// Adds go to the first active cast with this owner; nothing happens if there is none.
		/// </summary>
		public void Attach(LogicObj owner, GameObject go)
		{
			int count = this.items.Count;
			for (int i = 0; i < count; i++)
			{
				ComboSpell comboSpell = this.items.Get(i);
				if (comboSpell.owner == owner)
				{
					comboSpell.AddTarget(go);
					break;
				}
			}
		}

		/// <summary>
		/// Enabling the component starts its update and render callbacks. The main camera is
		/// redirected into accumTexture2, which is rebuilt whenever it no longer measures the
		/// screen plus two pixels on each axis.
		/// </summary>
		private void PrepareStart()
		{
			base.enabled = true;
			if (this.finishedItem == null)
			{
				this.finishedItem = new CameraTransition(this.mainCamera);
			}
			else
			{
				this.finishedItem.Reset();
			}
			this.comboSuccess = false;
			if (this.freezeCamera != null)
			{
				this.freezeCamera.GetComponent<UnityEngine.Camera>().enabled = true;
			}
			if (this.mainCamera != null)
			{
				this.previousRt = this.mainCamera.GetComponent<UnityEngine.Camera>().targetTexture;
				if (this.accumTexture2 == null || this.accumTexture2.width != UnityEngine.Screen.width + 2 || this.accumTexture2.height != UnityEngine.Screen.height + 2)
				{
					ComboSpells.DestroyTexture(this.accumTexture2);
					this.accumTexture2 = ComboSpells.CreateTexture();
					this.accumTexture2.MarkRestoreExpected();
				}
				this.mainCamera.GetComponent<UnityEngine.Camera>().targetTexture = this.accumTexture2;
			}
		}

		/// <summary>
		/// Starts the return from the current pose, puts every target back on the default layer,
		/// and undoes PrepareStart's camera changes.
		/// </summary>
		private void Finish()
		{
			int count = this.items.Count;
			if (count == 0)
			{
				return;
			}
			this.finishedItem.Start(this.mainCamera);
			for (int i = 0; i < count; i++)
			{
				this.items.Get(i).Clear();
			}
			this.items.Clear();
			if (this.freezeCamera != null)
			{
				this.freezeCamera.GetComponent<UnityEngine.Camera>().enabled = false;
			}
			if (this.mainCamera != null)
			{
				this.mainCamera.GetComponent<UnityEngine.Camera>().targetTexture = this.previousRt;
			}
		}

		private void OnDisable()
		{
			this.finishedItem = null;
		}

		/// <summary>
		/// Spreads the casts evenly around 0 degrees with a step of 20 - 3 × count degrees, at a
		/// distance that grows by 0.4 per cast. With 11 casts, spread = 10 × (20 - 33) = -130, the
		/// step is -13 and the first angle is 65, so offsets run 65, 52, …, -65 at distance 7.9.
		/// </summary>
		private void ComboSuccess()
		{
			float angleStep = 0f;
			float spread = 0f;
			int count = this.items.Count;
			if (count > 1)
			{
				spread = (count - 1) * (20 - count * 3);
				angleStep = spread / (this.items.Count - 1);
			}
			float firstAngle = -spread * 0.5f;
			float distance = 3.5f + count * 0.4f;
			for (int i = 0; i < count; i++)
			{
				ComboSpell comboSpell = this.items.Get(i);
				comboSpell.angleOffset = firstAngle + i * angleStep;
				comboSpell.distance = distance;
				comboSpell.SetCombo(true);
			}
			if (!this.comboSuccess)
			{
				this.comboSuccess = true;
				this.firstComboBlur = true;
			}
		}

		private static RenderTexture CreateTexture()
		{
			RenderTexture texture = RenderTexture.GetTemporary(UnityEngine.Screen.width + 2, UnityEngine.Screen.height + 2, 24);
			texture.filterMode = FilterMode.Bilinear;
			texture.hideFlags = HideFlags.HideAndDontSave;
			return texture;
		}

		private static void DestroyTexture(RenderTexture texture)
		{
			if (texture != null)
			{
				texture.Release();
				UnityEngine.Object.Destroy(texture);
			}
		}

		/// <summary>
		/// Clears colour and depth to transparent black, creating the texture first if needed.
		/// </summary>
		private void ClearTexture(RenderTexture texture)
		{
			if (!(texture == null))
			{
				if (!texture.IsCreated())
				{
					texture.Create();
				}
				RenderTexture.active = texture;
				GL.Clear(true, true, UnityEngine.Color.clear);
				RenderTexture.active = null;
			}
		}

		private void OnDestroy()
		{
			if (this.material != null)
			{
				UnityEngine.Object.Destroy(this.material);
				this.material = null;
			}
			if (this.blurMaterial != null)
			{
				UnityEngine.Object.Destroy(this.blurMaterial);
				this.blurMaterial = null;
			}
			ComboSpells.DestroyTexture(this.accumTexture);
			ComboSpells.DestroyTexture(this.accumTexture2);
		}

		/// <summary>
		/// During the return, advances it and disables the component when it ends; otherwise the
		/// newest cast drives the main camera.
		/// </summary>
		private void Update()
		{
			if (this.finishedItem.Running)
			{
				if (this.finishedItem.Update())
				{
					base.enabled = false;
				}
			}
			else
			{
				this.items.Last.UpdateCamera();
			}
		}

		private void OnPreRender()
		{
			if (this.finishedItem.Running)
			{
				return;
			}
			if (this.accumTexture2 != null && !this.accumTexture2.IsCreated())
			{
				this.accumTexture2.Create();
			}
		}

		/// <summary>
		/// Gathers the largest remaining time over all casts before advancing any, composites the
		/// frame, and calls Finish once no cast returned true.
		/// </summary>
		private void OnPostRender()
		{
			if (this.finishedItem.Running)
			{
				return;
			}
			bool finished = true;
			float maxTimeLeft = 0f;
			int count = this.items.Count;
			for (int i = 0; i < count; i++)
			{
				ComboSpell comboSpell = this.items.Get(i);
				if (comboSpell.TimeLeft > maxTimeLeft)
				{
					maxTimeLeft = comboSpell.TimeLeft;
				}
			}
			for (int j = 0; j < count; j++)
			{
				ComboSpell comboSpell = this.items.Get(j);
				if (comboSpell.Update(maxTimeLeft))
				{
					finished = false;
				}
			}
			if (this.comboSuccess)
			{
				this.RenderCombo();
			}
			else
			{
				this.RenderNoCombo();
			}
			if (finished)
			{
				this.Finish();
			}
		}

		/// <summary>
		/// Draws the captured main-camera frame with pass 3 of the tint material, then each cast's
		/// shot on top.
		/// </summary>
		private void RenderNoCombo()
		{
			if (this.accumTexture2 != null && this.accumTexture2.IsCreated())
			{
				this.material.SetTexture("_MainTex", this.accumTexture2);
				UnityEngine.Graphics.Blit(this.accumTexture2, null, this.material, 3);
			}
			int count = this.items.Count;
			for (int i = 0; i < count; i++)
			{
				ComboSpell comboSpell = this.items.Get(i);
				comboSpell.Render(null);
			}
		}

		/// <summary>
		/// Renders every shot into the cleared accumTexture. On the first frame it is copied into
		/// accumTexture2; after that it is blended in through the blur material with _AccumOrig at
		/// 0.15. accumTexture2 is then drawn through the tint material.
		/// </summary>
		private void RenderCombo()
		{
			if (this.accumTexture == null || this.accumTexture.width != UnityEngine.Screen.width + 2 || this.accumTexture.height != UnityEngine.Screen.height + 2)
			{
				ComboSpells.DestroyTexture(this.accumTexture);
				this.accumTexture = ComboSpells.CreateTexture();
			}
			this.ClearTexture(this.accumTexture);
			if (this.accumTexture2 == null)
			{
				this.accumTexture2 = ComboSpells.CreateTexture();
				this.accumTexture2.MarkRestoreExpected();
			}
			if (!this.accumTexture2.IsCreated())
			{
				this.accumTexture2.Create();
				this.firstComboBlur = true;
			}
			int count = this.items.Count;
			for (int i = 0; i < count; i++)
			{
				ComboSpell comboSpell = this.items.Get(i);
				comboSpell.Render(this.accumTexture);
			}
			if (this.firstComboBlur)
			{
				UnityEngine.Graphics.Blit(this.accumTexture, this.accumTexture2);
				this.firstComboBlur = false;
			}
			else
			{
				float accumOrig = 0.15f;
				if (this.blurMaterial == null)
				{
					this.blurMaterial = new Material(Shader.Find("Hidden/MotionBlur"));
					this.blurMaterial.hideFlags = HideFlags.HideAndDontSave;
				}
				this.blurMaterial.SetTexture("_MainTex", this.accumTexture);
				this.blurMaterial.SetFloat("_AccumOrig", accumOrig);
				UnityEngine.Graphics.Blit(this.accumTexture, this.accumTexture2, this.blurMaterial);
			}
			this.material.SetPass(0);
			UnityEngine.Graphics.Blit(this.accumTexture2, null, this.material);
		}
	}
}
