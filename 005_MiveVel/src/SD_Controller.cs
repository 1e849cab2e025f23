/*
 * Swaps the Idle, Walk and Action clips of this object's Animator for clips found in a downloaded
 * asset bundle. Initialize records the bundle and character names and asks the bundle manager to
 * load the bundle, which calls Assetbundle_loaded back. Anim is set only in that callback, so
 * Play_Animation does nothing until a load succeeds. After the swap, animation is driven by
 * triggers named after the Anim_State descriptions, and the character starts in Idle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

public class SD_Controller : MonoBehaviour
{
	public void Initialize(string bundle_name, string _sd_name)
	{
		this.sd_bundlename = bundle_name;
		// Prev_sd_name is used only in the log line after loading.
		this.Prev_sd_name = this.Current_sd_name;
		this.Current_sd_name = _sd_name;
		AssetBundle_Manager.instance.LoadAssetBundle_OfName(ok => { if (this.sd_bundlename == bundle_name) this.Assetbundle_loaded(ok); }, true, this.sd_bundlename);
	}

	private void Assetbundle_loaded(bool IsSucess)
	{
		if (!IsSucess)
		{
			Debug.LogError("SD_Controller.Assetbundle_loaded() : It is not allow SD character.");
			return;
		}
		this.Anim = base.GetComponent<Animator>();
		// The override controller wraps the original, so the state machine and its triggers stay
		// the same while individual clips are replaced.
		this.AnimOverride = new AnimatorOverrideController(this.Anim.runtimeAnimatorController);
		this.Anim.runtimeAnimatorController = this.AnimOverride;
		Debug.Log(this.Prev_sd_name + " -> " + this.Current_sd_name);
		SD_Controller.AnimationClipOverrides animationClipOverrides = new SD_Controller.AnimationClipOverrides(this.AnimOverride.overridesCount);
		this.AnimOverride.GetOverrides(animationClipOverrides);
		List<AnimationClip> anims = new List<AnimationClip>(AssetBundle_Manager.instance.LoadAsset_AllAnimationClips(this.sd_bundlename));
		// Each slot is keyed by the original clip's exact name, such as "Idle", and is filled with
		// the first bundle clip whose name contains that word. If no clip matches, Find yields
		// null for that slot.
		animationClipOverrides[SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Idle)] = anims.Find((AnimationClip x) => x.name.Contains(SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Idle)));
		animationClipOverrides[SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Action)] = anims.Find((AnimationClip x) => x.name.Contains(SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Action)));
		animationClipOverrides[SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Walk)] = anims.Find((AnimationClip x) => x.name.Contains(SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Walk)));
		this.AnimOverride.ApplyOverrides(animationClipOverrides);
		this.Play_Animation(SD_Controller.Anim_State.Idle);
	}

	public void Play_Animation(SD_Controller.Anim_State state)
	{
		if (this.Anim == null)
		{
			return;
		}
		// The old trigger is reset only once layer 0 is in the state of the same name. Otherwise
		// it stays set alongside the new one.
		if (this.Anim.GetCurrentAnimatorStateInfo(0).IsName(this.Prev_State))
		{
			this.Anim.ResetTrigger(this.Prev_State);
		}
		this.Prev_State = SmallFeature_Extensions.GetDescription(state);
		this.Anim.SetTrigger(SmallFeature_Extensions.GetDescription(state));
	}

	private string Clip_name(string sd_name, string state)
	{
		Debug.Log(string.Format("{0}_{1}", sd_name, state));
		return string.Format("{0}_{1}", sd_name, state);
	}

	public Animator Anim;

	public AnimatorOverrideController AnimOverride;

	public string Prev_State = SmallFeature_Extensions.GetDescription(SD_Controller.Anim_State.Idle);

	public string sd_bundlename;

	public string Current_sd_name = "covent";

	private string Prev_sd_name;

	public enum Anim_State
	{
		[Description("Idle")]
		Idle,
		[Description("Walk")]
		Walk,
		[Description("Action")]
		Action
	}

	public class AnimationClipOverrides : List<KeyValuePair<AnimationClip, AnimationClip>>
	{
		public AnimationClipOverrides(int capacity) : base(capacity)
		{
		}

		public AnimationClip this[string name]
		{
			get
			{
				return base.Find((KeyValuePair<AnimationClip, AnimationClip> x) => x.Key.name.Equals(name)).Value;
			}
			set
			{
				// A name with no matching original clip is ignored, so the list never grows.
				int num = base.FindIndex((KeyValuePair<AnimationClip, AnimationClip> x) => x.Key.name.Equals(name));
				if (num != -1)
				{
					base[num] = new KeyValuePair<AnimationClip, AnimationClip>(base[num].Key, value);
				}
			}
		}
	}
}
