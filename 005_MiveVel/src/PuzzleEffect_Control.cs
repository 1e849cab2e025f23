/*
 * Spawns and positions the puzzle board's visual effects and plays the sound or voice clip that
 * goes with each one. Initialize must run before anything else: it clones the hint effect and the
 * five combo banners, and fills round-robin pools of line, block and area effects, all parented
 * under this object's transform and parked at a far-off position. Play_EffectCombo and Play_Effect
 * then either take the next Animator from a pool or instantiate a one-off clone, fire its "Play"
 * trigger and move it to the target or to the board centre. Particle-style clones are destroyed
 * after their first child's particle duration, except objects whose names contain "rainbow", which
 * Destroy_Rainbow_Fly removes by name from this object's direct children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleEffect_Control : MonoBehaviour {

    
    #region          [ 콤보 종류 ]
    
    /// <summary>
    /// The order of these values matches the indices of Effect_Combo.Anim filled in Initialize:
    /// Nice is 0 and LastPang is 4.
    /// </summary>
    public enum Combo_Kind
    {
        Nice, Bravo, Perfect, Fantastic, LastPang
    }    

    /// <summary>
    /// Initialize clones the combo prefabs and the pooled line, block and area prefabs. Lucky is
    /// cloned again on every Play_Effect call instead.
    /// </summary>
    [Header("콤보터지는 이펙트")]
    public Transform origin_Line;
    public Transform origin_Block;
    public Transform origin_Area3;
    public Transform origin_Area5;
    public Transform origin_Nice;
	public Transform origin_Bravo;
	public Transform origin_Perfect;
	public Transform origin_Fantastic;
    public Transform Lucky;
    
	public Transform origin_LastPang;
    #endregion


    #region          [ 이펙트 종류 ]

	/// <summary>
	/// Selects a branch in Play_Effect. LineRow and LineColumn share the Fx_Line pool and differ
	/// only in rotation and sound. Rainbow_fly has no case there, so Play_Effect does nothing for
	/// it; Create_Rainbow_Fly spawns that effect.
	/// </summary>
	public enum Effect_Kind
	{
        Block,
        LineRow,
        LineColumn,
        Area3,
        Area5,
        Hint,
        Hammer,
        Shuffle,
        Wood,
        Stone,
        Cake,
        Vine,
        Ice,       
        Rainbow_block,
        Rainbow_fly,
        Pass_up,
        Pass_down,
        Get_Star,
        Get_Turn,
        PlusOne,
		Change_Block,
        Lucky
	}

    #endregion

    //콤보 이펙트
    public EffectGroup Fx_Line;
	public EffectGroup Fx_Block;
	public EffectGroup Fx_Area3;
	public EffectGroup Fx_Area5;
	/// <summary>
	/// Holds exactly the five combo banners, one per Combo_Kind. Play_EffectCombo indexes it
	/// directly instead of rotating through it.
	/// </summary>
	public EffectGroup Effect_Combo;

    //다운 이펙트
    public Animator Fx_Hint;
    /// <summary>
    /// Create_DownArrow clones this prefab on every call. Hammer and Shuffle below are likewise
    /// cloned on each Play_Effect call rather than pooled.
    /// </summary>
    public Animator Fx_DownArrow;
    public Animator Fx_Hammer;
    public Animator Fx_Shuffle;

    //블럭 점령당했을때 이펙트
    public GameObject Fx_Rainbow_block;
    /// <summary>
    /// Create_Rainbow_Fly clones this animator, and Destroy_Rainbow_Fly later finds the clones by
    /// name.
    /// </summary>
    public Animator Fx_Rainbow_fly;

    //부스팅 이펙트
    public Animator Fx_Wood;
    /// <summary>
    /// This is a plain GameObject rather than an Animator, so Play_Effect treats it as a particle:
    /// it is positioned and then destroyed on a timer.
    /// </summary>
    public GameObject Fx_Stone;
    public Animator Fx_Vine;
    public Animator Fx_Ice;
    public Animator Fx_Cake;
    public Animator Fx_Pass_up;
    public Animator Fx_Pass_down;
    public Animator FX_Get_Star;
	public Animator FX_Get_Turn;
    public Animator FX_PlusOne;

    public Animator FX_ChangeBlock;

    //공용 변수
    private Transform Panel_Transform;
	/// <summary>
	/// The board centre in panel-local space, computed once in Initialize. Combo banners and any
	/// Play_Effect call with center set are placed here.
	/// </summary>
	private Vector3 combo_viewPosition;
	private AnimatorOverrideController AnimOverride;
	/// <summary>
	/// Sorting layer applied to most clones. Rainbow_block uses "Layer1" instead.
	/// </summary>
	private string Effect_SortingLayer_Name = "UI_1";
    /// <summary>
    /// Line, Area3 and Area5 use this scale directly. Most other effects use 1.8 times it, which
    /// gives (90, 90, 1.8).
    /// </summary>
    private readonly Vector3 effect_scale = new Vector3(50, 50, 1);
	/// <summary>
	/// Clones are created at this far-off point so they are not visible until moved. Pooled clones
	/// stay here until they are first played.
	/// </summary>
	private readonly Vector3 effect_outPosition = new Vector3(1000, 2000, 0);

    /// <summary>
    /// 이펙트 Pooling 객체 집합
    /// </summary>
    #region          [ 이펙트그룹 ]
    public struct EffectGroup
    {
        /// <summary>
        /// The pooled clones. Because EffectGroup is a struct, the code must update it through the
        /// class field itself; changing a local copy would leave the field unchanged.
        /// </summary>
        public List<Animator> Anim;
        /// <summary>
        /// The number of clones in Anim. PoolIndex wraps back to 0 when it reaches this count.
        /// </summary>
        public int PoolCount;
        /// <summary>
        /// Index of the next clone to hand out. It starts at 0 and advances on each use.
        /// </summary>
        public int PoolIndex;
    }    
    #endregion

   

    /// <summary>
    /// Must be called once before any Play or Stop method. The pool sizes scale with the board
    /// dimensions and block_count, and every clone is parented to this transform.
    /// </summary>
    public void Initialize(int map_row, int map_column, int block_count)
    {
    	Panel_Transform = transform;
		// The source objects are passed to SortingLayer_Reset before they are cloned, so whatever
		// that call sets on them is copied into each clone made below.
		SmallFeature_Extensions.SortingLayer_Reset(Fx_Hint.transform, Effect_SortingLayer_Name);

    	// Fx_Hint now points at the scene clone instead of the prefab. Play_Effect(Hint) and
    	// Stop_Hint toggle this one instance.
    	Fx_Hint = Instantiate(Fx_Hint, effect_outPosition, Quaternion.identity) as Animator;
        Fx_Hint.transform.SetParent(Panel_Transform);
        Fx_Hint.transform.localScale = effect_scale * 1.8f;


		SmallFeature_Extensions.SortingLayer_Reset(origin_Line, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Block, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Area3, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Area5, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Nice, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Bravo, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Perfect, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_Fantastic, Effect_SortingLayer_Name);
		SmallFeature_Extensions.SortingLayer_Reset(origin_LastPang, Effect_SortingLayer_Name);

		// Uses the middle cell index of the board. For example, 7 columns give 3.0 and 8 rows give
		// 3.5, and Common.ComputeX/ComputeY convert these into a local position.
		combo_viewPosition = new Vector3(Common.ComputeX((map_column - 1) * 0.5f), Common.ComputeY((map_row - 1) * 0.5f), 0);

	  // The add order Nice, Bravo, Perfect, Fantastic, LastPang must stay aligned with Combo_Kind
	  // and with the hard-coded indices in Play_EffectCombo.
	  Effect_Combo.Anim = new List<Animator>();
		Effect_Combo.Anim.Add(Instantiate(origin_Nice, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
		Effect_Combo.Anim.Add(Instantiate(origin_Bravo, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
		Effect_Combo.Anim.Add(Instantiate(origin_Perfect, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
		Effect_Combo.Anim.Add(Instantiate(origin_Fantastic, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
		Effect_Combo.Anim.Add(Instantiate(origin_LastPang, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
        
        // The loop below indexes Anim up to this count, so it must equal the five banners added
        // above.
        Effect_Combo.PoolCount = 5;
        
        for (int i = 0; i < Effect_Combo.PoolCount; i++)
        {
            Effect_Combo.Anim[i].transform.SetParent(Panel_Transform);
            Effect_Combo.Anim[i].transform.localScale = effect_scale * 1.8f;
        }


        // Takes the larger board side, raises it to at least 5, then doubles it. A 9x7 board gives
        // 18 line clones, while a 3x4 board gives 4, raised to 5, then 10.
        Fx_Line.PoolCount = map_row <= map_column ? map_column : map_row;
        if (Fx_Line.PoolCount < 5) Fx_Line.PoolCount = 5;
        Fx_Line.PoolCount *= 2;
        // For example, a block_count of 6 yields 12 block-break clones.
        Fx_Block.PoolCount = block_count * 2;

        // Both area pools are twice the line pool, so a 9x7 board gets 36 clones of each.
        Fx_Area3.PoolCount = Fx_Line.PoolCount * 2;
        Fx_Area5.PoolCount = Fx_Line.PoolCount * 2;


		Fx_Line.Anim = new List<Animator>();
		Fx_Block.Anim = new List<Animator>();
		Fx_Area3.Anim = new List<Animator>();
		Fx_Area5.Anim = new List<Animator>();

        // The four loops below build the pools. Line and area clones keep the base scale, while
        // block clones are enlarged 1.8 times.
        for (int i = 0; i < Fx_Line.PoolCount; i++)
        {
            Fx_Line.Anim.Add(Instantiate(origin_Line, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
            Fx_Line.Anim[i].transform.SetParent(Panel_Transform);
            Fx_Line.Anim[i].transform.localScale = effect_scale;
        }

		for (int i = 0; i < Fx_Block.PoolCount; i++)
		{
			Fx_Block.Anim.Add(Instantiate(origin_Block, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
			Fx_Block.Anim[i].transform.SetParent(Panel_Transform);
            Fx_Block.Anim[i].transform.localScale = effect_scale * 1.8f;
		}

		for (int i = 0; i < Fx_Area3.PoolCount; i++)
		{
			Fx_Area3.Anim.Add(Instantiate(origin_Area3, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
			Fx_Area3.Anim[i].transform.SetParent(Panel_Transform);
            Fx_Area3.Anim[i].transform.localScale = effect_scale;
		}

		for (int i = 0; i < Fx_Area5.PoolCount; i++)
		{
			Fx_Area5.Anim.Add(Instantiate(origin_Area5, effect_outPosition, Quaternion.identity).GetComponent<Animator>());
			Fx_Area5.Anim[i].transform.SetParent(Panel_Transform);
            Fx_Area5.Anim[i].transform.localScale = effect_scale;
		}
    }

    /// <summary>
    /// 콤보 터졌을때 이펙트
    /// </summary>
    public void Play_EffectCombo(Combo_Kind kind)
    {
        // While the player has asked for game over, only LastPang gets through. During a shuffle,
        // no combo banner plays at all.
        if ((PuzzleManager.Instance.isUserWantGameOver && kind != Combo_Kind.LastPang)
            || PuzzleManager.Instance.isShuffling)
        {
            return;
        }

        Debug.Log("@@ Play_EffectCombo : " + kind);
        Animator getAnimator = null;


        // Nice plays no sound. Bravo and Perfect share the Combo sound effect. Fantastic and
        // LastPang play voice clips named after the user's representative character, ending in _5
        // and _6.
        switch(kind)
        {
            case Combo_Kind.Nice:
                getAnimator = Effect_Combo.Anim[0];
                break;

            case Combo_Kind.Bravo:
                getAnimator = Effect_Combo.Anim[1];
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                break;

            case Combo_Kind.Perfect:
                getAnimator = Effect_Combo.Anim[2];
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                break;

            case Combo_Kind.Fantastic:
                getAnimator = Effect_Combo.Anim[3];
                SoundManager.instance.Voice_Play(string.Format("voice_{0}_5", UserInfo.User_RepCharacter));   
                break;

            case Combo_Kind.LastPang:
                getAnimator = Effect_Combo.Anim[4];
                SoundManager.instance.Voice_Play(string.Format("voice_{0}_6", UserInfo.User_RepCharacter));
                break;
        }

        if (getAnimator != null)
        {
            // The same banner animator is retriggered on each call, so a repeated combo restarts
            // the animation already showing.
            getAnimator.SetTrigger("Play");
			getAnimator.transform.localPosition = combo_viewPosition;
        }
    }

    /// <summary>
    /// 이펙트 실행 함수
    /// </summary>
    /// <param name="kind">이펙트 종류</param>
    /// <param name="targetPosition">목적지 로컬포지션</param>
    public void Play_Effect(Effect_Kind kind, Vector3 targetPosition, bool center = false, Transform parents = null) 
    {
		// A pooled or newly cloned animator is triggered and placed at targetPosition, or at the
		// board centre when center is true. Stone and Rainbow_block produce a particle GameObject
		// instead, which the last block positions and destroys. The parents argument is used only
		// by the kinds that call SetParent with it.
		Animator getAnimator = null;
		Transform getTransform = null;
        GameObject getParticle = null;

        Debug.Log("Play_Effect : " + kind);
        switch (kind)
        {
            case Effect_Kind.Lucky:
                getAnimator = Instantiate(Lucky, effect_outPosition, Quaternion.identity).GetComponent<Animator>();
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Combo);
                break;

            // Round-robin reuse: with 12 block clones, the 13th call reuses clone 0 and restarts
            // it even if it is still playing.
            case Effect_Kind.Block:
				getAnimator = Fx_Block.Anim[Fx_Block.PoolIndex];

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_Break);

                Fx_Block.PoolIndex++;
                if (Fx_Block.PoolIndex >= Fx_Block.PoolCount) Fx_Block.PoolIndex = 0;
                break;

		    // Row and column effects share one pool, so rotation is set on every reuse: 0 degrees
		    // for a row and 90 degrees for a column.
		    case Effect_Kind.LineRow:
				getAnimator = Fx_Line.Anim[Fx_Line.PoolIndex];
				getAnimator.transform.localRotation = Quaternion.Euler(0, 0, 0);
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_1);

                Fx_Line.PoolIndex++;
                if (Fx_Line.PoolIndex >= Fx_Line.PoolCount) Fx_Line.PoolIndex = 0;
                break;
            case Effect_Kind.LineColumn:
                getAnimator = Fx_Line.Anim[Fx_Line.PoolIndex];
				getAnimator.transform.localRotation = Quaternion.Euler(0, 0, 90);

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Line_2);
                Fx_Line.PoolIndex++;
                if (Fx_Line.PoolIndex >= Fx_Line.PoolCount) Fx_Line.PoolIndex = 0;
                break;

            case Effect_Kind.Area3:
                getAnimator = Fx_Area3.Anim[Fx_Area3.PoolIndex];

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Bomb_1);
                Fx_Area3.PoolIndex++;
                if (Fx_Area3.PoolIndex >= Fx_Area3.PoolCount) Fx_Area3.PoolIndex = 0;
                break;
            case Effect_Kind.Area5:
                getAnimator = Fx_Area5.Anim[Fx_Area5.PoolIndex];

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Special_Bomb_2);
                Fx_Area5.PoolIndex++;
                if (Fx_Area5.PoolIndex >= Fx_Area5.PoolCount) Fx_Area5.PoolIndex = 0;
                break;

            // The single hint instance may have been switched off by Stop_Hint, so it is
            // re-enabled before being retriggered and moved.
            case Effect_Kind.Hint:
                if (Fx_Hint.gameObject.activeSelf == false)
                    Fx_Hint.gameObject.SetActive(true);

                getAnimator = Fx_Hint;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_FillUp);
                break;

            case Effect_Kind.Hammer:
                getAnimator = Instantiate(Fx_Hammer, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Item_Attack);
                break;

            case Effect_Kind.Shuffle:
                getAnimator = Instantiate(Fx_Shuffle, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Shake_Block);
                break;


            case Effect_Kind.Wood:
                getAnimator = Instantiate(Fx_Wood, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;

                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Box_Attack);
                break;

            // getAnimator stays null here, so only the particle block below positions this clone
            // and schedules its destruction.
            case Effect_Kind.Stone:
                getParticle = Instantiate(Fx_Stone, effect_outPosition, Quaternion.identity);
                getTransform = getParticle.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name, true);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Stone_Attack);
                break;

            case Effect_Kind.Cake:
                getAnimator = Instantiate(Fx_Cake, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Cake_Attack);
                break;

            case Effect_Kind.Ice:
                getAnimator = Instantiate(Fx_Ice, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Ice_Attack);
                break;

            case Effect_Kind.Vine:
                getAnimator = Instantiate(Fx_Vine, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(Panel_Transform);
                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Vine_Attack);
                break;


            // A clone's name is its source's name plus "(Clone)". Destroy_Particle skips any name
            // containing "rainbow", so whether this clone is timed out depends on the source
            // object's name.
            case Effect_Kind.Rainbow_block:
                getParticle = Instantiate(Fx_Rainbow_block, Vector3.zero, Quaternion.identity);
                getTransform = getParticle.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, "Layer1", true);
                getTransform.SetParent(parents);
                getTransform.localScale = effect_scale * 1.8f;
                break;

            // Parented straight to parents with unit scale. When parents is null, SetParent(null)
            // moves the clone to the scene root.
            case Effect_Kind.Pass_up:
                getAnimator = Instantiate(Fx_Pass_up, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(parents);
                getTransform.localScale = Vector3.one;
                break;

            case Effect_Kind.Pass_down:
                getAnimator = Instantiate(Fx_Pass_down, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                getTransform.SetParent(parents);
                getTransform.localScale = Vector3.one;
                break;

            // Falls back to the panel when no parent is given, and the same fallback applies to
            // Get_Turn, PlusOne and Change_Block.
            case Effect_Kind.Get_Star:
                getAnimator = Instantiate(FX_Get_Star, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
                if (parents != null) getTransform.SetParent(parents);
                else getTransform.SetParent(Panel_Transform);

                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Bonus_Star);
                break;

            case Effect_Kind.Get_Turn:
                getAnimator = Instantiate(FX_Get_Turn, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
			    if (parents != null) getTransform.SetParent(parents);
			    else getTransform.SetParent(Panel_Transform);

                getTransform.localScale = effect_scale * 1.8f;
                SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Item_Addmove);
                break;

            case Effect_Kind.PlusOne:
                getAnimator = Instantiate(FX_PlusOne, effect_outPosition, Quaternion.identity) as Animator;
                getTransform = getAnimator.transform;

                SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
			    if (parents != null) getTransform.SetParent(parents);
			    else getTransform.SetParent(Panel_Transform);

                getTransform.localScale = effect_scale * 1.8f;
                break;

			case Effect_Kind.Change_Block:
				getAnimator = Instantiate(FX_ChangeBlock, effect_outPosition, Quaternion.identity) as Animator;
				getTransform = getAnimator.transform;

				SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name, true);
			    if (parents != null) getTransform.SetParent(parents);
			    else getTransform.SetParent(Panel_Transform);

				getTransform.localScale = Vector3.one;
				break;
        }

		// center overrides targetPosition only for animator effects. The particle branch never
		// uses combo_viewPosition.
		if (getAnimator != null)
		{
			getAnimator.SetTrigger ("Play");
			if (center) getAnimator.transform.localPosition = combo_viewPosition;
			else getAnimator.transform.localPosition = targetPosition;
		}


        if(getParticle != null)
        {
			// With a parent the particle sits at that parent's origin; without one it uses
			// targetPosition.
			if (parents == null) getParticle.transform.localPosition = targetPosition;
            else getParticle.transform.localPosition = Vector3.zero;

            StartCoroutine(Destroy_Particle(getParticle));
        }
    }

    // 파티클 삭제
    private IEnumerator Destroy_Particle(GameObject particle)
    {
        // Rainbow-named objects are left alive here. For the rest, the wait uses the main duration
        // of the first child's ParticleSystem, so each particle prefab needs a child at index 0
        // that carries one.
        if (particle.name.Contains("rainbow"))
        {
            yield break;
        }

        yield return new WaitForSeconds(particle.transform.GetChild(0).GetComponent<ParticleSystem>().main.duration);
        Destroy(particle);
    }

    /// <summary>
    /// [ Create_DownArrow ] 아랫쪽 화살표 이펙트 생성함수
    /// </summary>
    public void Create_DownArrow(Vector3 pos)
    {
        // The clone is parented, scaled and placed, but no "Play" trigger is set, so it runs
        // whatever state its controller starts in.
        Animator temp = new Animator();
		temp = Instantiate(Fx_DownArrow, effect_outPosition, Quaternion.identity) as Animator;
		Transform getTransform = temp.transform;

		SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
		getTransform.SetParent(Panel_Transform);
		getTransform.localScale = effect_scale * 1.8f;

        getTransform.localPosition = pos;
    }

    /// <summary>
    /// [ Stop_Hint ] 힌트 이펙트를 꺼주는 함수
    /// </summary>
    public void Stop_Hint()
    {
        // Turns off the single hint clone made in Initialize. The next Play_Effect(Hint) call
        // turns it back on.
        Debug.Log("Stop_Hint");
        Fx_Hint.gameObject.SetActive(false);
    }

    /// <summary>
    /// [ Create_Rainbow_Fly ] 레인보우 날라가는 이펙트 생성 함수
    /// </summary>
    public Transform Create_Rainbow_Fly(Vector3 pos)
    {
        // Returns the clone's transform so the caller can move it. The clone starts at the world
        // origin and is then placed at pos in panel-local space.
        Animator temp = Instantiate(Fx_Rainbow_fly, Vector3.zero, Quaternion.identity) as Animator;
		Transform getTransform = temp.transform;

		SmallFeature_Extensions.SortingLayer_Reset(getTransform, Effect_SortingLayer_Name);
		getTransform.SetParent(Panel_Transform);
		getTransform.localScale = effect_scale * 1.8f;

        getTransform.localPosition = pos;
        temp.SetTrigger("Play");

        return getTransform;
    }

    /// <summary>
    /// Checks only the direct children of this transform. Destroy takes effect after the current
    /// frame, so childCount and the child indices stay stable while the loop runs.
    /// </summary>
    public void Destroy_Rainbow_Fly()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("rainbow"))
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

}
