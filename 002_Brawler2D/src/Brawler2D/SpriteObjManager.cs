/*
 * Keeps pooled sprites and containers in four pools, layered and foreground, and copies each
 * pool's active list into a flat array so per-frame loops can run by index. Any method that adds
 * or removes active objects sets m_poolDirty. Every looping method then calls updateArrays first,
 * so arrays and counts match the lists before use. Update deactivates objects whose animation has
 * ended, UpdateLayers sets draw depth from Y or follows a target, and DrawFGObjects draws the two
 * foreground pools. Status-effect visuals are tagged with the effect's sprite name, plus a class
 * tag for shields, so later lookups and stops can find them by target and tag.
 */
using System;
using System.Collections.Generic;
using JalmeVik;
using Tweener;
using Tweener.Ease;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Blit;

namespace Brawler2D
{
	/// <summary>
	/// Pools are keyed by SpriteEnum values; m_poolDict and m_poolDirty are inherited fields used
	/// throughout. Sprites and containers use separate pools because they are different types, even
	/// where their handling is the same.
	/// </summary>
	public class SpriteObjManager : CDGPoolManager
	{
		/// <summary>
		/// Holds a copy of the ContainerFG pool's active list, rebuilt by updateArrays; only the
		/// first arrayContainerFG_count slots are valid, and updateArrays nulls stale slots past
		/// that.
		/// </summary>
		private Blit.LazyArray<BrawlerContainerObj> arrayContainerFG = new Blit.LazyArray<BrawlerContainerObj> ();
		/// <summary>
		/// Number of valid leading slots in arrayContainerFG; every loop over the array is bounded
		/// by this, not by the array's size.
		/// </summary>
		private int arrayContainerFG_count;

		/// <summary>
		/// Copy of the SpriteFG pool's active list; DrawFGObjects draws from it.
		/// </summary>
		private Blit.LazyArray<BrawlerSpriteObj> arraySpriteFG = new Blit.LazyArray<BrawlerSpriteObj> ();
		private int arraySpriteFG_count;

		/// <summary>
		/// Copy of the ContainerLayered pool's active list, searched by GetContainerObjContaining
		/// when shields are removed.
		/// </summary>
		private Blit.LazyArray<BrawlerContainerObj> arrayContainerLayered = new Blit.LazyArray<BrawlerContainerObj> ();
		private int arrayContainerLayered_count;

		/// <summary>
		/// Copy of the SpriteLayered pool's active list; most status-effect sprites come from this
		/// pool.
		/// </summary>
		private Blit.LazyArray<BrawlerSpriteObj> arraySpriteLayered = new Blit.LazyArray<BrawlerSpriteObj> ();
		private int arraySpriteLayered_count;

		// Determines if manager is paused or not (freezes animations)
		private bool m_isPaused;

		// Properties to access fields
		public bool IsPaused{ get{ return m_isPaused; } }

		/// <summary>
		/// The pools must be registered before CreateNewObj and AddObjToPool use them.
		/// startingPoolSize applies only to the layered pools, and the foreground pools always
		/// start with 10 each. For example, startingPoolSize 20 gives 20 layered sprites, 20
		/// layered containers, 10 FG sprites and 10 FG containers.
		/// </summary>
		public SpriteObjManager (int startingPoolSize) : base () 
		{
			// Create pools
			CreateNewPoolType(SpriteEnum.SpriteLayered); 
			CreateNewPoolType(SpriteEnum.ContainerLayered); 
			CreateNewPoolType(SpriteEnum.SpriteFG); 
			CreateNewPoolType(SpriteEnum.ContainerFG); 

			// Create default amount of layered sprites at start
			for(int cnt = 0; cnt < startingPoolSize; cnt++)
			{
				// Instantiate objects
				var obj = CreateNewObj(SpriteEnum.SpriteLayered) as BrawlerSpriteObj;
				var obj2 = CreateNewObj(SpriteEnum.ContainerLayered) as BrawlerContainerObj;

				// Add to pool
				AddObjToPool(SpriteEnum.SpriteLayered, obj);
				AddObjToPool(SpriteEnum.ContainerLayered, obj2);
			}

			// Create default amount of FG sprites at start
			int fg_starting_amount = 10;
			for(int cnt = 0; cnt < fg_starting_amount; cnt++)
			{
				// Instantiate objects
				var obj = CreateNewObj(SpriteEnum.SpriteFG) as BrawlerSpriteObj;
				var obj2 = CreateNewObj(SpriteEnum.ContainerFG) as BrawlerContainerObj;

				// Add to pool
				AddObjToPool(SpriteEnum.SpriteFG, obj);
				AddObjToPool(SpriteEnum.ContainerFG, obj2);
			}
		}

		/*
		 * 
		 * INHERITED FROM GAMEOBJMANAGER 
		 * 
		 */
		override protected GameObj CreateNewObj(Enum enumType)
		{
			// Unboxing a boxed Enum as SpriteEnum throws InvalidCastException if enumType belongs
			// to another enum type.
			SpriteEnum type = (SpriteEnum)enumType;

			switch(type)
			{
			// Both sprite pools build identical defaults; only the pool the object is added to
			// differs.
			case SpriteEnum.SpriteLayered:		
			case SpriteEnum.SpriteFG:		
				// Create new object with no sprite
				var defaultSprite = new BrawlerSpriteObj(String.Empty);

				// Set to Resource Pooled
				defaultSprite.isResourcePooled = true;

				// Set animation speed to 30fps
				defaultSprite.AnimationSpeed = 1f/30f;

				// New objects start as pixel sprites, so DrawFGObjects chooses PointClamp sampling
				// for them until ResetObj clears the flag.
				defaultSprite.isPixelSprite = true;

				// Make object invisible by default
				defaultSprite.Visible = false;

				// Make object inactive by default
				defaultSprite.Active = false;

				defaultSprite.TextureColor = Color.White;

				// Return created object
				return defaultSprite;

			// Containers get the same defaults as sprites but are built as BrawlerContainerObj.
			case SpriteEnum.ContainerLayered:
			case SpriteEnum.ContainerFG:			
					// Create new object with no sprite
				var defaultSprite2 = new BrawlerContainerObj(String.Empty);

				// Set to Resource Pooled
				defaultSprite2.isResourcePooled = true;

				// Set animation speed to 30fps
				defaultSprite2.AnimationSpeed = 1f/30f;

				defaultSprite2.isPixelSprite = true;

				// Make object invisible by default
				defaultSprite2.Visible = false;

				// Make object inactive by default
				defaultSprite2.Active = false;

				defaultSprite2.TextureColor = Color.White;

				// Return created object
				return defaultSprite2;
			}

			// Reached only for SpriteEnum values outside the four handled cases; callers that cast
			// the result with 'as' then get null.
			return null;
		}

		/// <summary>
		/// Rebuilds all four arrays from the pools' active lists in list order, then clears
		/// m_poolDirty. For each array it copies the active items to slots 0..n-1 and nulls any
		/// slot left from the previous, longer fill. For example, with a previous count of 5 and 3
		/// active items now, slots 0-2 are refilled, slots 3-4 are set to null, and the count
		/// becomes 3.
		/// </summary>
		private void updateArrays()
		{
			int prevCount;

			prevCount = arraySpriteLayered_count;
			arraySpriteLayered_count = 0; //reset counter
			foreach(var item in m_poolDict[SpriteEnum.SpriteLayered].ActiveObjList)
			{
				arraySpriteLayered[arraySpriteLayered_count++] = item as BrawlerSpriteObj; //Assigned and Incremented
			}
			// Nulling the old tail keeps the array from holding references to objects that have
			// left the active list.
			for(int i = arraySpriteLayered_count; i < prevCount; i++)
			{
				arraySpriteLayered[i] = null;
			}

			prevCount = arrayContainerLayered_count;
			arrayContainerLayered_count = 0; //reset counter
			foreach(var item in m_poolDict[SpriteEnum.ContainerLayered].ActiveObjList)
			{
				arrayContainerLayered[arrayContainerLayered_count++] = item as BrawlerContainerObj; //Assigned and Incremented
			}
			for(int i = arrayContainerLayered_count; i < prevCount; i++)
			{
				arrayContainerLayered[i] = null;
			}

			prevCount = arraySpriteFG_count;
			arraySpriteFG_count = 0; //reset counter
			foreach(var item in m_poolDict[SpriteEnum.SpriteFG].ActiveObjList)
			{
				arraySpriteFG[arraySpriteFG_count++] = item as BrawlerSpriteObj; //Assigned and Incremented
			}
			for(int i = arraySpriteFG_count; i < prevCount; i++)
			{
				arraySpriteFG[i] = null;
			}

			prevCount = arrayContainerFG_count;
			arrayContainerFG_count = 0; //reset counter
			foreach(var item in m_poolDict[SpriteEnum.ContainerFG].ActiveObjList)
			{
				arrayContainerFG[arrayContainerFG_count++] = item as BrawlerContainerObj; //Assigned and Incremented
			}
			for(int i = arrayContainerFG_count; i < prevCount; i++)
			{
				arrayContainerFG[i] = null;
			}

			// The flag is cleared only after all four arrays are rebuilt, so an exception part-way
			// leaves it set and the next caller rebuilds again.
			m_poolDirty=false;
		}

		// Pauses manager (stops all animations)
		public void PauseAll()
		{
			// Update reads this flag and skips its auto-deactivate pass while paused; paused
			// sprites report not animating and would otherwise be switched off.
			m_isPaused = true;

			if(m_poolDirty)
			{
				updateArrays();
			}

			// Each loop stops at the valid count, so stale null slots past it are never touched.
			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				arraySpriteLayered[cnt].PauseAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				arrayContainerLayered[cnt].PauseAnimation();
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				arraySpriteFG[cnt].PauseAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				arrayContainerFG[cnt].PauseAnimation();
			}
		}

		// Resumes manager (resumes all animations)
		public void ResumeAll()
		{
			// Clearing the flag lets Update resume deactivating finished animations on the next
			// frame.
			m_isPaused = false;

			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				arraySpriteLayered[cnt].ResumeAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				arrayContainerLayered[cnt].ResumeAnimation();
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				arraySpriteFG[cnt].ResumeAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				arrayContainerFG[cnt].ResumeAnimation();
			}
		}

		// Stops manager (stops animations completely)
		public void StopAll()
		{
			// Unlike PauseAll and ResumeAll, this leaves m_isPaused unchanged. Once stopped,
			// objects without disableAutoKill are deactivated by the next unpaused Update.
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				arraySpriteLayered[cnt].StopAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				arrayContainerLayered[cnt].StopAnimation();
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				arraySpriteFG[cnt].StopAnimation();
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				arrayContainerFG[cnt].StopAnimation();
			}
		}

		/// <summary>
		/// For objects with a target, UpdateTargetPos is called instead. Unlocked objects without a
		/// target get Layer = 1 - (bottomMostYPt - Y) / (bottomMostYPt - topMostYPt), which is 0 at
		/// the top edge and 1 at the bottom edge. For example, with top 100, bottom 500 and Y 300:
		/// difference 200, span 400, Layer 0.5.
		/// </summary>
		public void UpdateLayers(BrawlerGameScreen gameScreen)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			// Computed once per call and shared by all four loops below.
			float bottomDifference = gameScreen.bottomMostYPt - gameScreen.topMostYPt;

			int cnt;
			for(cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				var sprite = arraySpriteLayered[cnt];

				// Targeted objects keep whatever Layer they have here; only UpdateTargetPos runs
				// for them in this pass.
				if(sprite.target != null)  	// Target is present so we want to update position based on target
				{
					sprite.UpdateTargetPos();  
				}
				else
				{
					// if not locked to a layer then change it
					if(!sprite.lockLayer)
					{
						// Objects above topMostYPt get a Layer below 0, and objects below
						// bottomMostYPt get one above 1; no clamping is done.
						var difference = gameScreen.bottomMostYPt - sprite.Y;
						sprite.Layer = 1f - difference / bottomDifference;
					}
				}
			}

			for(cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				var sprite = arrayContainerLayered[cnt];

				if(sprite.target != null)  	// Target is present so we want to update position based on target
				{
					sprite.UpdateTargetPos();  
				}
				else
				{
					// if not locked to a layer then change it
					if(!sprite.lockLayer)
					{
						var difference = gameScreen.bottomMostYPt - sprite.Y;
						sprite.Layer = 1f - difference / bottomDifference;
					}
				}
			}

			for(cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				var sprite = arraySpriteFG[cnt];

				if(sprite.target != null)  	// Target is present so we want to update position based on target
				{
					sprite.UpdateTargetPos();  
				}
				else
				{
					// if not locked to a layer then change it
					if(!sprite.lockLayer)
					{
						var difference = gameScreen.bottomMostYPt - sprite.Y;
						sprite.Layer = 1f - difference / bottomDifference;
					}
				}
			}

			for(cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				var sprite = arrayContainerFG[cnt];

				if(sprite.target != null)  	// Target is present so we want to update position based on target
				{
					sprite.UpdateTargetPos();  
				}
				else
				{
					// if not locked to a layer then change it
					if(!sprite.lockLayer)
					{
						var difference = gameScreen.bottomMostYPt - sprite.Y;
						sprite.Layer = 1f - difference / bottomDifference;
					}
				}
			}
		}

		/// <summary>
		/// Runs the array refresh and the auto-deactivate pass before base.Update.
		/// </summary>
		public override void Update (float elapsedSeconds)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			// If none paused then go through arrays and deactivate objects that are done animating
			if(!this.IsPaused)
			{
				for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
				{
					var sprite = arraySpriteLayered[cnt];
					// An object is switched off only when it has stopped animating and has not
					// opted out through disableAutoKill; status-effect sprites set that opt-out so
					// they stay up until stopped by tag.
					if(!sprite.IsAnimating && !sprite.disableAutoKill)
					{
						sprite.Active = false;
					}
				}

				for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
				{
					var sprite = arraySpriteFG[cnt];
					if(!sprite.IsAnimating && !sprite.disableAutoKill)
					{
						sprite.Active = false;
					}
				}

				for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
				{
					var container = arrayContainerLayered[cnt];
					if(!container.IsAnimating && !container.disableAutoKill)
					{
						container.Active = false;
					}
				}

				for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
				{
					var container = arrayContainerFG[cnt];
					if(!container.IsAnimating && !container.disableAutoKill)
					{
						container.Active = false;
					}
				}
			}

			base.Update (elapsedSeconds);
		}

		// Adds a non pooled sprite to the manager
		public void AddNonResourcePooledObj(SpriteEnum spriteType, GameObj sprite)
		{
			// Inserts an externally owned object straight into the pool's active list, bypassing
			// GetFreeObj, and shows it. LinkedList accepts duplicates, so adding the same object
			// twice makes it appear twice in the arrays.
			LinkedList<GameObj> poolList = m_poolDict[spriteType].ActiveObjList;
			poolList.AddLast(sprite);
			sprite.Active = true;
			sprite.Visible = true;
			// Marks the arrays stale so the next loop includes the new object.
			m_poolDirty=true;
		}

		// Deactivates a non pooled sprite for the manager
		public void DestroyNonResourcePooledObj(SpriteEnum spriteType, GameObj sprite)
		{
			// LinkedList.Remove drops only the first matching node and returns false if the object
			// is absent; the object is still hidden and deactivated either way.
			m_poolDict[spriteType].ActiveObjList.Remove(sprite);

			sprite.Active = false;
			sprite.Visible = false;
			m_poolDirty=true;
		}

		/// <summary>
		/// Only clears Active; it does not touch the pool lists or the dirty flag.
		/// </summary>
		public void DeactivateObj(GameObj obj)
		{
			obj.Active = false;
		}

		/// <summary>
		/// obj must implement IBrawlerGameObj, or the cast yields null and the isResourcePooled
		/// read throws. Non-pooled objects are unlinked from the active list rather than returned
		/// to a pool.
		/// </summary>
		public override void DestroyObj (Enum enumType, GameObj obj)
		{
			var sprite = obj as IBrawlerGameObj;
			if(!sprite.isResourcePooled)
			{
				SpriteEnum type = (SpriteEnum)enumType;

				DestroyNonResourcePooledObj (type, obj); //deactivate
				return;
			}
			
			base.DestroyObj (enumType, obj);
		}

		/// <summary>
		/// Resumes all animations first, which also clears m_isPaused, then destroys every active
		/// node in every pool.
		/// </summary>
		public void DestroyAllSprites()
		{
			this.ResumeAll ();

			foreach(KeyValuePair<Enum, CDGPool<GameObj>> kvp in m_poolDict)
			{
				LinkedList<GameObj> list = GetActiveObjList (kvp.Key);
				LinkedListNode<GameObj> node = list.First;
				LinkedListNode<GameObj> next = null;

				while(node != null)
				{
					// The next node is read before destroying, because DestroyNode can unlink the
					// current node and clear its Next link.
					next = node.Next;

					this.DestroyNode (kvp.Key, node);
					node = next;
				}
			}
		}

		/// <summary>
		/// Same pooled and non-pooled split as DestroyObj, but by list node; the arrays are marked
		/// stale in both branches.
		/// </summary>
		public override void DestroyNode (Enum enumType, LinkedListNode<GameObj> node)
		{
			var sprite = node.Value as IBrawlerGameObj;
			if(!sprite.isResourcePooled)
			{
				SpriteEnum type = (SpriteEnum)enumType;

				DestroyNonResourcePooledObj (type, node.Value); //deactivate
			}
			else
			{
				base.DestroyNode (enumType, node);
			}
			m_poolDirty=true;
		}

		/// <summary>
		/// Pulls a free layered sprite, loads the named sprite, and makes it visible and active.
		/// Layered getters set isPixelSprite again because ResetObj clears it on recycled objects.
		/// </summary>
		public BrawlerSpriteObj GetLayeredSprite(string spriteName)
		{
			BrawlerSpriteObj spriteObj = GetFreeObj(SpriteEnum.SpriteLayered) as BrawlerSpriteObj;
			spriteObj.ChangeSprite(spriteName);
			spriteObj.Visible = true;
			spriteObj.matchOffsetFlip = true;
			spriteObj.Active = true;
			spriteObj.isPixelSprite = true;
			spriteObj.checkDisplacement = false;

			return spriteObj;
		}

		/// <summary>
		/// Unlike the layered getter, this does not set isPixelSprite. A recycled FG sprite
		/// therefore keeps the false value from ResetObj, and DrawFGObjects draws it with
		/// LinearClamp unless the caller sets the flag.
		/// </summary>
		public BrawlerSpriteObj GetFGSprite(string spriteName)
		{
			// Get Sprite
			BrawlerSpriteObj spriteObj = GetFreeObj(SpriteEnum.SpriteFG) as BrawlerSpriteObj;

			// Set up
			spriteObj.ChangeSprite(spriteName);
			spriteObj.Visible = true;
			spriteObj.matchOffsetFlip = true;
			spriteObj.Active = true;
			spriteObj.checkDisplacement = false;

			// Return sprite
			return spriteObj;
		}

		/// <summary>
		/// Container counterpart of GetLayeredSprite, with the same setup.
		/// </summary>
		public BrawlerContainerObj GetLayeredContainer(string containerName)
		{
			BrawlerContainerObj containerObj = GetFreeObj(SpriteEnum.ContainerLayered) as BrawlerContainerObj;
			containerObj.ChangeSprite(containerName);
			containerObj.Visible = true;
			containerObj.matchOffsetFlip = true;
			containerObj.Active = true;
			containerObj.isPixelSprite = true;
			containerObj.checkDisplacement = false;

			return containerObj;
		}

		/// <summary>
		/// Container counterpart of GetFGSprite; isPixelSprite is likewise left as found.
		/// </summary>
		public BrawlerContainerObj GetFGContainer(string containerName)
		{
			BrawlerContainerObj containerObj = GetFreeObj(SpriteEnum.ContainerFG) as BrawlerContainerObj;
			containerObj.ChangeSprite(containerName);
			containerObj.Visible = true;
			containerObj.matchOffsetFlip = true;
			containerObj.Active = true;
			containerObj.checkDisplacement = false;

			return containerObj;
		}

		/// <summary>
		/// Measures the source's bounds by borrowing a layered container with the source's sprite,
		/// scale and frame 1, reading Bounds and handing it straight back. It then builds the
		/// visuals, text and sound for the effect. The spriteName tag set on the created objects is
		/// what StopStatusEffectAnimation later searches for.
		/// </summary>
		public void StartStatusEffectAnimation(CharacterObj source, StatusEffect effect, bool playSound)
		{
			string spriteName;
			spriteName = StatusEffectEV.GetStatusEffectSpriteName (effect);

			// Get updated bounds
			var container = this.GetLayeredContainer (source.spriteName);
			container.Scale = source.Scale;
			container.GoToFrame (1);
			CDGRect bounds = container.Bounds;
			// The container exists only to read bounds; it is destroyed immediately and only the
			// copied CDGRect is kept.
			this.DestroyObj (SpriteEnum.ContainerLayered, container);

			string tag = "";
			BrawlerTextObj text;
			BrawlerSpriteObj burningGroundSprite;
			float burningGroundScale;
			float burningGroundSpriteDelay;
			BrawlerSpriteObj effectSprite;
			float effectWidth;
			float calcedScale;
			BrawlerContainerObj shieldContainer;
			float shieldWidth;
			// This value is used as padding added to the shield's width, not as an opacity: 20 for
			// class shields and 40 for Invincible.
			float standardTransparency = 20;
			float scaleValue;
			SpriteObj subSprite;

			switch(effect)
			{
			case StatusEffect.PowerBoost:
				if(playSound)
				{
					source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_POWER_BOOST",Color.Red);
					GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_status_powerboost", source, false, false);
				}
				break;

			case StatusEffect.Silence:
				if(playSound)
				{
					GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_status_silenced", source, false, false);
					// The cast assumes a PlayerClassObj source; any other character type makes the
					// cast null and the call throws.
					text = (source as PlayerClassObj).DrawSlideDownText("LOC_ID_STATUS_TEXTS_SILENCE",Color.White,9999);
					// Tagging the text with spriteName lets the Silence branch of
					// StopStatusEffectAnimation remove it through
					// TextManager.StopAllContainingTarget.
					text.Tag = spriteName;
				}
				break;

			case StatusEffect.Burn:
				if(playSound)
				{
					source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_BURNED",Color.Orange);
					GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_burn", source, false, false);
				}

				// Burning ground sprite
				burningGroundSprite = GetLayeredSprite (spriteName);
				// Single burn puff with a random scale between 1 and 2.5.
				burningGroundScale = cs.Blit.RNG.get(56).RandomFloat (1f, 2.5f);
				burningGroundSprite.AnimationSpeed = 0.05f;
				burningGroundSprite.Scale = new Vector2 (burningGroundScale);
				// Offsets the puff from its target to a random point inside the measured bounds.
				burningGroundSprite.targetOffset = new Vector2 (cs.Blit.RNG.get(57).RandomFloat (bounds.Left, bounds.Right), cs.Blit.RNG.get(58).RandomFloat (bounds.Top, bounds.Bottom));
				burningGroundSprite.Opacity = 0f;
				burningGroundSprite.isPixelSprite = true;
				burningGroundSprite.target = source;
				burningGroundSprite.checkDisplacement = true;
				// Timeline: fade in over 0.1 s; after a random 0.4-0.7 s delay, fade out over 0.2
				// s; over the whole lifetime, rise by 5-20 units. For example, a 0.5 s delay ends
				// the fade and the rise at 0.7 s.
				Tween.To (burningGroundSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
				burningGroundSpriteDelay = cs.Blit.RNG.get(59).RandomFloat (0.4f, 0.7f); //0.4-0.7 seconds to start animating
				Tween.To (burningGroundSprite, 0.2f, Tween.EaseNone, "delay", burningGroundSpriteDelay, "Opacity", 0f);
				Tween.By (burningGroundSprite, 0.2f + burningGroundSpriteDelay, Tween.EaseNone, "Y", cs.Blit.RNG.get(60).RandomFloat(-20f, -5f));
				burningGroundSprite.PlayAnimation (true, false);
				// Opted out of auto-kill so Update does not deactivate it once StopAnimation runs
				// at 0.5 s.
				burningGroundSprite.disableAutoKill = true;
				burningGroundSprite.Tag = spriteName;
				burningGroundSprite.matchOffsetFlip = false;

				Tween.RunFunction (0.5f, burningGroundSprite, "StopAnimation");
				break;

			case StatusEffect.Slow:
			case StatusEffect.Dizzy:
				// Only the first application starts the spawn loop; reapplying an effect the
				// source already has shows no text, plays no sound and starts no second loop.
				if(!source.hasStatusEffect(effect))
				{
					if(effect == StatusEffect.Slow)
					{
						if(playSound)
						{
							source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_SLOWED",Color.LightBlue);
							GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_gen_freeze", source, false, false);
						}
					}
					else if(effect == StatusEffect.Dizzy)
					{
						if(playSound)
						{
							source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_DIZZY",Color.Yellow);
							GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_status_stunned", source, false, false);
						}
					}


					// Starts RepeatStatusEffect on the tweener with zero delay; the loop then
					// reschedules itself for as long as the source keeps the effect.
					Tween.RunFunction (0f, this, "RepeatStatusEffect", source, effect, spriteName, bounds);
				}
				break;

			case StatusEffect.ArmorShred:
				if(playSound)
				{
					source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_ARMOR_SHRED",Color.LightGray);
					GameController.soundManager.PlayEvent("event:/SFX/Characters/Generic/sfx_char_status_armorshred", source, false, false);
				}

				// Shred effect
				effectSprite = GetLayeredSprite (spriteName);
				// Scale is set to one first so effectSprite.Bounds.Width below is the unscaled
				// width.
				effectSprite.Scale = Vector2.One;
				effectWidth = (bounds.Width / 3f);
				// Scale fits the sprite to a third of the character's width, clamped to 0.5-5. For
				// example, bounds 90 wide gives a target of 30; with a sprite 20 wide, the scale
				// is 1.5.
				calcedScale = MathHelper.Clamp(effectWidth / effectSprite.Bounds.Width, 0.5f, 5f);
				effectSprite.Scale = new Vector2 (calcedScale);
				effectSprite.targetOffset = new Vector2 (bounds.Right, bounds.Bottom);
				effectSprite.targetOffset = new Vector2 (bounds.Right, bounds.Top);
				effectSprite.Opacity = 0;
				effectSprite.isPixelSprite = true;
				effectSprite.target = source;
				effectSprite.checkDisplacement = true;
				Tween.To(effectSprite, 0.1f, Tween.EaseNone, "Opacity", 1);
				effectSprite.disableAutoKill = true;
				effectSprite.Tag = spriteName;
				effectSprite.matchOffsetFlip = false;
				break;

			case StatusEffect.Shield_Engineer:
				tag = "Engineer";
				// All four shield cases fall into the Invincible body with a class tag that is
				// appended to the container's Tag, so each shield can be found by spriteName plus
				// tag.
				goto case StatusEffect.Invincible; //RESPONSIBLE FOR SHIELD GENERATION!

			case StatusEffect.Shield_Fighter:
				tag = "Fighter";
				goto case StatusEffect.Invincible; //RESPONSIBLE FOR SHIELD GENERATION!

			case StatusEffect.Shield_Sniper:
				tag = "Sniper";
				goto case StatusEffect.Invincible; //RESPONSIBLE FOR SHIELD GENERATION!

			case StatusEffect.Shield_Tank:
				tag = "Tank";
				goto case StatusEffect.Invincible; //RESPONSIBLE FOR SHIELD GENERATION!

			case StatusEffect.Invincible:
				{
					if(playSound)
					{
						GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_shield_enable", source, false, false);
					}

					// Shield effect
					shieldContainer = GetLayeredContainer (spriteName);
					shieldContainer.Position = source.Position;
					shieldContainer.target = source;
					shieldContainer.isPixelSprite = true;
					shieldContainer.Scale = Vector2.One;
					shieldContainer.checkDisplacement = true;

					shieldWidth = bounds.Width;
					// The shield is sized from the larger of the character's width and height.
					if(bounds.Height > bounds.Width)
					{
						shieldWidth = bounds.Height;
					}

					Vector2 centerOffset = bounds.Center;

					// Special consideration for Prometheus
					if(source is Boss_Prometheus && shieldWidth < 110)
					{
						// For Boss_Prometheus with a measured width under 110, fixed width and
						// center offset values replace the measured ones.
						shieldWidth = 110F + 0.099F;
						centerOffset = new Vector2 (5.438354F, -25.50638F);
					}

					scaleValue = standardTransparency;

					if(effect == StatusEffect.Invincible)
					{
						scaleValue = standardTransparency * 2f;
					}

					// Scale maps padded width onto the shield sprite. For example, width 100 with
					// Invincible padding 40 over SpriteBounds width 70 gives 2.0; a class shield
					// gives 120/70, about 1.71.
					calcedScale = (shieldWidth + scaleValue) / shieldContainer.SpriteBounds.Width;
					shieldContainer.Scale = new Vector2 (calcedScale);

					shieldContainer.Tag = spriteName + tag;
					shieldContainer.disableAutoKill = true;
					// Reset to zero after the target scale is computed, so the Back.EaseOut tween
					// below grows the shield from nothing to calcedScale.
					shieldContainer.Scale = Vector2.Zero;
					shieldContainer.targetOffset = centerOffset;
					shieldContainer.matchOpacity = true;
					shieldContainer.matchOffsetFlip = false;

					// Another sprite scaling correction...
					if(source is Enemy_TimeBomb_Basic)
					{
						// These adjustments run in order, so the Boss_Scorpion offset replaces
						// both components of any earlier offset.
						shieldContainer.targetOffsetY = source.AnchorY * source.ScaleY;
					}

					if(source is Boss_Prometheus)
					{
						shieldContainer.targetOffsetY = shieldContainer.targetOffsetY + 10;
					}

					if(source is Boss_Scorpion)
					{
						shieldContainer.targetOffset = new Vector2 (-20f, 0f);
					}

					(shieldContainer.GetChildAt (0) as SpriteObj).Opacity = 0.8f;

					// Run scale tween
					Tween.To (shieldContainer, 0.25f, Back.EaseOut, "ScaleX", calcedScale, "ScaleY", calcedScale);

					// Rotation effects for children
					subSprite = shieldContainer.GetChildAt (1) as SpriteObj;
					// Children 1 and 2 are re-rotated every 0.01 s while the container stays
					// active; the shield sprite needs at least three children for these lookups.
					RandomRotationEffect (subSprite, true, 0.01f);

					subSprite = shieldContainer.GetChildAt (2) as SpriteObj;
					RandomRotationEffect (subSprite, true, 0.01f);

					// Custom coloured shields for players!
					if(effect == StatusEffect.Shield_Engineer)
					{
						// Class shields are tinted per class; Invincible keeps the white set at
						// creation.
						shieldContainer.TextureColor = PlayerEV.ENGINEER_COLOUR;
					}

					if(effect == StatusEffect.Shield_Fighter)
					{
						shieldContainer.TextureColor = PlayerEV.FIGHTER_COLOUR;
					}

					if(effect == StatusEffect.Shield_Tank)
					{
						shieldContainer.TextureColor = PlayerEV.TANK_COLOUR;
					}

					if(effect == StatusEffect.Shield_Sniper)
					{
						shieldContainer.TextureColor = PlayerEV.SNIPER_COLOUR;
					}
				}
				break;

			case StatusEffect.Doom:
				{
					// Doom uses a fixed 4x scale and plays only the frames from TellStart to
					// TellEnd at 25 frames per second.
					var spriteObj = GetLayeredSprite (spriteName);
					spriteObj.Scale = new Vector2 (4f);
					spriteObj.Opacity = 0;
					spriteObj.isPixelSprite = true;
					Tween.To (spriteObj, 0.1f, Tween.EaseNone, "Opacity", 1f);
					spriteObj.target = source;
					spriteObj.checkDisplacement = true;
					spriteObj.AnimationSpeed = 1f / 25f;
					// Y offset adds the center and top of the bounds and then lifts by 30. For
					// example, center Y -40 and top -80 give -150.
					spriteObj.targetOffset = new Vector2 (bounds.Center.X, bounds.Center.Y + bounds.Top + -30);
					spriteObj.disableAutoKill = true;
					spriteObj.matchOffsetFlip = false;
					spriteObj.Tag = spriteName;
					spriteObj.PlayAnimation("TellStart","TellEnd", false, false);
				}
				break;

			case StatusEffect.Haste:
			case StatusEffect.SuperHaste:
				if(playSound)
				{
					source.DrawFadeUpTextSlow("LOC_ID_STATUS_TEXTS_HASTE",Color.LightGreen);
					GameController.soundManager.PlayEvent("event:/SFX/Characters/Engineer/Roll/sfx_char_eng_a_roll_haste", source, false, false);
				}
				// Haste variants show text and sound but spawn no sprite; they only reset the
				// source's haste shadows.
				source.ResetHasteShadows();
				break;
			// These effects have no visual or sound in this method.
			case StatusEffect.Blind:
			case StatusEffect.Petrify:

			case StatusEffect.CronusHaste:
			case StatusEffect.Exhausted:

			case StatusEffect.Stop:
			case StatusEffect.TechBoost:
			case StatusEffect.Unstoppable:
			case StatusEffect.AirStun: 
				break;


			}
		}

		/// <summary>
		/// While the source still has the effect, spawns one puff and schedules itself again; once
		/// the effect is gone, the call does nothing and the chain ends. Each puff stops animating
		/// after 1 s, and the next spawns after 0.25-0.5 s, so several overlap. The bounds are
		/// those measured when the effect started and are never re-measured.
		/// </summary>
		public void RepeatStatusEffect(CharacterObj source, StatusEffect effect, string effectName, CDGRect bounds)
		{
			if(source.hasStatusEffect(effect))
			{
				BrawlerSpriteObj burningGroundSprite = GetLayeredSprite (effectName);
				// Default burn scale; Dizzy replaces it with a smaller, yellow-tinted, faster
				// puff.
				float burningGroundScale = cs.Blit.RNG.get(61).RandomFloat (1f, 2.5f);
				burningGroundSprite.AnimationSpeed = 0.05f;

				if(effect == StatusEffect.Dizzy)
				{
					burningGroundScale = cs.Blit.RNG.get(63).RandomFloat (0.5f, 1f);
					burningGroundSprite.TextureColor = Color.Yellow;
					burningGroundSprite.AnimationSpeed =  1f/30f;
				}

				burningGroundSprite.Scale = new Vector2 (burningGroundScale);
				burningGroundSprite.targetOffset = new Vector2 (cs.Blit.RNG.get(64).RandomFloat (bounds.Left, bounds.Right), cs.Blit.RNG.get(65).RandomFloat (bounds.Top, bounds.Bottom));
				burningGroundSprite.Opacity = 0f;
				burningGroundSprite.isPixelSprite = true;
				burningGroundSprite.target = source;
				burningGroundSprite.checkDisplacement = true;
				Tween.To (burningGroundSprite, 0.1f, Tween.EaseNone, "Opacity", 1f);
				float burningGroundSpriteDelay = cs.Blit.RNG.get(66).RandomFloat (0.4f, 0.7f); //0.4-0.7 seconds to start animating
				Tween.To (burningGroundSprite, 0.2f, Tween.EaseNone, "delay", burningGroundSpriteDelay, "Opacity", 0f);
				Tween.By (burningGroundSprite, 0.2f + burningGroundSpriteDelay, Tween.EaseNone, "Y", cs.Blit.RNG.get(67).RandomFloat(-20f, -5f));
				burningGroundSprite.PlayAnimation (true, false);
				burningGroundSprite.disableAutoKill = true;
				burningGroundSprite.Tag = effectName;
				burningGroundSprite.matchOffsetFlip = false;

				Tween.RunFunction (1f, burningGroundSprite, "StopAnimation");

				// The random delay is drawn again for each call, so spawn spacing varies puff to
				// puff.
				Tween.RunFunction (cs.Blit.RNG.get(68).RandomFloat (0.25f, 0.5f), this, "RepeatStatusEffect", source, effect, effectName, bounds);
			}

		}

		/// <summary>
		/// Sets a random rotation between -180 and 180 degrees and, if repeat is set, schedules
		/// itself again after delay while the sprite, or its parent if it has one, is active. If
		/// the sprite's animation is paused, it schedules the next call but pauses that tween at
		/// once, so the call waits until the tween is resumed.
		/// </summary>
		public void RandomRotationEffect(SpriteObj sprite, bool repeat, float delay)
		{
			// Not paused
			if(!sprite.IsAnimationPaused)
			{
				sprite.Rotation = cs.Blit.RNG.get(69).RandomInt(-180,180);

				// Need to repeat?
				if(repeat && ((sprite.hasParent && sprite.Parent.Active) || (!sprite.hasParent && sprite.Active)))
				{
					Tween.RunFunction(delay, this, "RandomRotationEffect", sprite, repeat, delay);
				}
			}
			else // Wait for paused to end, then run
			{
				TweenObj _tween = Tween.RunFunction(delay, this, "RandomRotationEffect", sprite, repeat, delay);
				_tween.PauseTween();
			}
		}

		/// <summary>
		/// Undoes StartStatusEffectAnimation for one effect. Effects with an empty sprite name
		/// return early. Shields go through Blit_switchHelper with their class tag. Silence removes
		/// its text only once the source no longer has the effect. All other effects deactivate
		/// matching sprites on the game's SpriteManager by target and sprite name.
		/// </summary>
		public void StopStatusEffectAnimation(CharacterObj source, StatusEffect effect, bool playSound)
		{
			string spriteName;
			spriteName = StatusEffectEV.GetStatusEffectSpriteName (effect);

			if(spriteName == "")
			{
				return;
			}

			string tag = "";

			switch(effect)
			{
			case StatusEffect.Shield_Engineer:
				tag = "Engineer";
				Blit_switchHelper(source, spriteName, tag, playSound);
				break;

			case StatusEffect.Shield_Fighter:
				tag = "Fighter";
				Blit_switchHelper(source, spriteName, tag, playSound);
				break;

			case StatusEffect.Shield_Sniper:
				tag = "Sniper";
				Blit_switchHelper(source, spriteName, tag, playSound);
				break;

			case StatusEffect.Shield_Tank:
				tag = "Tank";
				Blit_switchHelper(source, spriteName, tag, playSound);
				break;

			// Invincible passes an empty tag, matching the plain spriteName Tag set when the
			// shield was created.
			case StatusEffect.Invincible:
				Blit_switchHelper(source, spriteName, tag, playSound);
				break;

			case StatusEffect.Silence:
				// Silence text is left up while the effect still applies.
				if(source.hasStatusEffect(effect))
				{
					return;
				}
				source.Game.TextManager.StopAllContainingTarget(source, spriteName);
				break;

			default:
				source.Game.SpriteManager.StopAllContaining (source, spriteName);
				break;
			}
		}

		/// <summary>
		/// Finds the shield container by source and effectName plus shieldTag; if none exists,
		/// nothing happens. With sound, it grows by 0.5 and fades out over 0.15 s, then DestroyObj
		/// returns it to the layered pool. Without sound, it is deactivated at once.
		/// </summary>
		private void Blit_switchHelper(CharacterObj source, string effectName, string shieldTag, bool playSound)
		{
			BrawlerContainerObj container = source.Game.SpriteManager.GetContainerObjContaining (source, effectName + shieldTag);
			if(container != null)
			{
				if(playSound)
				{
					GameController.soundManager.PlayEvent("event:/SFX/Enemies/Mobs/Generic/sfx_enemy_generic_enemy_shield_disable", source, false, false);
					Tween.By (container, 0.15f, Tween.EaseNone, "ScaleX", 0.5f, "ScaleY", 0.5f);
					Tween.To (container, 0.15f, Tween.EaseNone, "Opacity", 0);
					// Destroy is tied to the end of the last tween added, the opacity fade, so the
					// container is released only after it has faded.
					Tween.AddEndHandlerToLastTween (source.Game.SpriteManager, "DestroyObj", SpriteEnum.ContainerLayered, container);
				}
				else
				{
					source.Game.SpriteManager.StopAllContaining(source, effectName + shieldTag);
				}
			}
		}

		// Display for when a character is TimeBomb blow up...
		public void DisplayDeathEffect(CharacterObj obj, Vector2 position)
		{
			// Smoke effect for when an enemy is knocked down in the brawler
			var layer = obj.Layer;
			// Spawns eight smoke puffs at position, each one layer step above the last. Locked
			// layers keep UpdateLayers from overwriting them; for example, obj.Layer 0.5 gives
			// puffs at 0.5001 through 0.5008.
			for(int cnt = 0; cnt < 8; cnt++)
			{
				layer = layer + 0.0001f; // Slight adjusting of the layers
				var gameObj = GetLayeredSprite ("Projectile_Smoke_Sprite");
				gameObj.Position = position;
				var scale = cs.Blit.RNG.get(70).RandomFloat(1f, 1.5f);
				// Each puff drifts a random whole amount of up to 45 units either side and up to
				// 20 units upward.
				var x = 45;
				var y = 20;
				gameObj.Scale = new Vector2 (scale, scale);
				gameObj.Rotation = cs.Blit.RNG.get(71).RandomInt(0,90);
				gameObj.PlayAnimation (true, false);
				gameObj.Layer = layer;
				gameObj.lockLayer = true;
				var time = cs.Blit.RNG.get(72).RandomFloat(0.5f, 1.25f);
				var delayTime = cs.Blit.RNG.get(73).RandomFloat(0f, 0.1f);
				// Opacity waits 0.2 s and then fades over the remaining time - 0.2, so it reaches
				// zero at time; for example, time 1.0 fades from 0.2 s to 1.0 s.
				Tween.To (gameObj, time - 0.2f, Quad.EaseOut, "delay", 0.2f, "Opacity", 0f);
				// Scale grows by delayTime, a value between 0 and 0.1.
				Tween.By (gameObj, time, Back.EaseIn, "ScaleX", delayTime, "ScaleY", delayTime);
				Tween.By (gameObj, time, Quad.EaseOut, "X", (float)cs.Blit.RNG.get(74).RandomInt(-x, x), "Y", (float)cs.Blit.RNG.get(75).RandomInt(-y, 0));
				// The end handler attaches to the movement tween just added, so animation stops
				// when movement ends at time.
				Tween.AddEndHandlerToLastTween (gameObj, "StopAnimation");
				// Rotation tween ends 0.1 s before the others.
				Tween.By (gameObj, time - 0.1f, Quad.EaseOut, "Rotation", (float)cs.Blit.RNG.get(76).RandomInt(-140, 140));
			}
		}

		/// <summary>
		/// Returns the first sprite with this exact target and Tag, searching layered before FG, or
		/// null if none match. Tags are compared by string value.
		/// </summary>
		public BrawlerSpriteObj GetSpriteContaining(CharacterObj source, string tag)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				var sprite = arraySpriteLayered[cnt];
				if(sprite.target == source && sprite.Tag == tag)
				{
					return sprite;
				}
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				var sprite = arraySpriteFG[cnt];
				if(sprite.target == source && sprite.Tag == tag)
				{
					return sprite;
				}
			}

			return null;
		}

		/// <summary>
		/// Container counterpart of GetSpriteContaining, layered first; Blit_switchHelper uses it
		/// to find shields.
		/// </summary>
		public BrawlerContainerObj GetContainerObjContaining(CharacterObj source, string tag)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				var sprite = arrayContainerLayered[cnt];
				if(sprite.target == source && sprite.Tag == tag)
				{
					return sprite;
				}
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				var sprite = arrayContainerFG[cnt];
				if(sprite.target == source && sprite.Tag == tag)
				{
					return sprite;
				}
			}

			return null;
		}

		// Stops all animation that are containing a specified tag
		public void StopAllContaining(string tag)
		{
			// Matches by Tag alone across all four pools, whatever the target, and only clears
			// Active; no pool list or dirty flag is touched here.
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				var sprite = arraySpriteLayered[cnt];
				if(sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				var sprite = arraySpriteFG[cnt];
				if(sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				var sprite = arrayContainerLayered[cnt];
				if(sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				var sprite = arrayContainerFG[cnt];
				if(sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}
		}

		/// <summary>
		/// Same as the tag-only overload, but only objects whose target is this character are
		/// deactivated, so effects on other characters with the same tag stay up.
		/// </summary>
		public void StopAllContaining(CharacterObj target, string tag)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteLayered_count; cnt++)
			{
				var sprite = arraySpriteLayered[cnt];
				if((sprite.target == target) && sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arrayContainerLayered_count; cnt++)
			{
				var sprite = arrayContainerLayered[cnt];
				if((sprite.target == target) && sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				var sprite = arraySpriteFG[cnt];
				if((sprite.target == target) && sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}

			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				var sprite = arrayContainerFG[cnt];
				if((sprite.target == target) && sprite.Tag == tag)
				{
					sprite.Active = false;
				}
			}
		}

		// Method is called before an object is returned to its pool
		public override void ResetObj (Enum enumType, GameObj obj)
		{
			// Puts every per-use field set by the getters and status effects back to its default,
			// so the next GetFreeObj hands out a clean object. Paused animations are resumed,
			// isPixelSprite is cleared, and the sprite branch also zeroes bounce, acceleration and
			// ground level.
			BrawlerSpriteObj spriteObj;
			BrawlerContainerObj containerObj;

			SpriteEnum poolEnum = (SpriteEnum)enumType;
			
			switch(poolEnum)
			{
			case SpriteEnum.SpriteLayered:
			case SpriteEnum.SpriteFG:
				spriteObj = obj as BrawlerSpriteObj;
				spriteObj.matchTargetFlip = false;
				spriteObj.matchOffsetFlip = false;
				spriteObj.targetOffset = Vector2.Zero;
				spriteObj.Layer = 0;
				spriteObj.lockLayer = false;
				spriteObj.target = null;
				spriteObj.disableAutoKill = false;
				spriteObj.hasShadow = false;
				spriteObj.forceWholeMovements = false;
				spriteObj.ResumeAnimation (); //ensures we're not loading in a "paused" sprite
				spriteObj.Tag = "";
				spriteObj.applyBounce = false;
				spriteObj.Acceleration = Vector2.Zero;
				spriteObj.bounciness = 0;
				spriteObj.jumpAnchorOffset = Vector2.Zero; // Reset to no anchor offset
				spriteObj.Anchor = Vector2.Zero; // Stop jitters
				spriteObj.groundLevel = 0;
				spriteObj.matchOpacity = false;
				// After reset, pixel sampling is off until a getter or caller sets it again.
				spriteObj.isPixelSprite = false;
				break;

			case SpriteEnum.ContainerLayered:
			case SpriteEnum.ContainerFG:
				containerObj = obj as BrawlerContainerObj;
				containerObj.matchTargetFlip = false;
				containerObj.matchOffsetFlip = false;
				containerObj.targetOffset = Vector2.Zero;
				containerObj.Layer = 0;
				containerObj.lockLayer = false;
				containerObj.target = null;
				containerObj.disableAutoKill = false;
				containerObj.hasShadow = false;
				containerObj.Tag = "";
				containerObj.forceWholeMovements = false;
				containerObj.jumpAnchorOffset = Vector2.Zero; // Reset to no anchor offset
				containerObj.Anchor = Vector2.Zero; // Stop jitters
				containerObj.ResumeAnimation (); //ensures we're not loading in a "paused" sprite
				containerObj.matchOpacity = false;
				containerObj.isPixelSprite = false;
				break;
			}

			// Calls base clean up
			base.ResetObj (enumType, obj);
		}

		/// <summary>
		/// Draws every FG sprite, then every FG container, switching the sampler per object:
		/// PointClamp for pixel sprites and LinearClamp otherwise. The sampler is stored on both
		/// the device slot 0 and camera.currentSamplerState so they stay in step. Objects are drawn
		/// whatever their Visible flag; Draw itself decides.
		/// </summary>
		public void DrawFGObjects(Camera2D camera, float elapsedSeconds)
		{
			if(m_poolDirty)
			{
				updateArrays();
			}

			for(int cnt = 0; cnt < arraySpriteFG_count; cnt++)
			{
				var obj = arraySpriteFG[cnt];
				if(obj.isPixelSprite)
				{
					// Point sampling keeps pixel-art edges sharp when scaled.
					camera.GraphicsDevice.SamplerStates [0] = SamplerState.PointClamp;
					camera.currentSamplerState = SamplerState.PointClamp;
				}
				else
				{
					// Linear sampling smooths non-pixel sprites.
					camera.GraphicsDevice.SamplerStates [0] = SamplerState.LinearClamp;
					camera.currentSamplerState = SamplerState.LinearClamp;
				}

				obj.Draw(camera, elapsedSeconds);
			}

			// Containers are drawn after sprites, so within this call they paint over them.
			for(int cnt = 0; cnt < arrayContainerFG_count; cnt++)
			{
				var obj = arrayContainerFG[cnt];
				if(obj.isPixelSprite)
				{
					camera.GraphicsDevice.SamplerStates [0] = SamplerState.PointClamp;
					camera.currentSamplerState = SamplerState.PointClamp;
				}
				else
				{
					camera.GraphicsDevice.SamplerStates [0] = SamplerState.LinearClamp;
					camera.currentSamplerState = SamplerState.LinearClamp;
				}

				obj.Draw(camera, elapsedSeconds);
			}
		}
	}
}
