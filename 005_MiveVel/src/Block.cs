/*
 * Runs one puzzle-board piece: its kind, colour and special type, its hit points, and the
 * animations that move it between board cells or fade it out. Create sets up the sprites from
 * static arrays, and Initial_Resources must fill those arrays first. The swap, rollback, fall,
 * damage and removal methods change Block_state, and the Is… checks read it. Swap and rollback
 * share MoveTo, which reads Block_state when the movement ends to decide which PuzzleManager
 * callback runs. Falls walk a list of cells and then call FallingComplete. Removal fades the
 * sprites, and InitializeMe then parks the piece off board with its types reset to 99, the value
 * these methods treat as none.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Block : MonoBehaviour {

	// 블록의 종류, 
	public enum Block_Kind
	{
		/// <summary>
		/// GetBlockCount and SpriteBlock_Memory switch on these kinds, and each kind has its own
		/// static sprite array.
		/// </summary>
		Normal,	//	0
		Vine,	//	1
		Ice,	//	2
		Box,	//  3
		NoneBlock,	//	4
		Ribbon,
	}
	
	// 꼭 바닥만이 아니라 사라지는 '상태' 개념도 있음. 움직이는 상황, 이런 경우에는 터치가 먹히면 안되자 너나랑?
	// 그럼 Falling, 사라지는 상황은 갱신이 되지 않아야지, 움직이는 상황이 아닐 때만 갱신하도록.
	public enum Block_State		
	{ 	
		/// <summary>
		/// Stabilize is the resting state after Create, a finished move or a fall, and IsFallable
		/// accepts it. Idle marks a piece reset by InitializeMe.
		/// </summary>
		Stabilize, 
		Falling, 
		Remove, 
		Idle, 
		Swap,	
		RollBack,
		SpecialReady,
		Tutorial,
	};

	public Block_Kind Block_kind;
	public Block_State Block_state;
	
	/// <summary>
	/// Index into Sprite_Block_Normal and Common.ImageBlock_Normal. It becomes 99 for Box,
	/// NoneBlock, Ribbon, a type-0 special or a reset piece.
	/// </summary>
	int m_NormalType;				// 일반 타일
	/// <summary>
	/// Current special type, with 99 meaning none. Change_Special sets it, and Set_SpecialReady and
	/// InitializeMe clear it.
	/// </summary>
	int m_SpecialType;				// 특수 타일	
	/// <summary>
	/// Special type queued by SetNextSpecial and applied by ChangeNextSpecial. 99 means nothing is
	/// queued.
	/// </summary>
	int m_SpecialType_next;
	/// <summary>
	/// Hit points for Vine, Ice, Box and NoneBlock, which also serve as the sprite index for their
	/// damage stage. IsAddDemageRemoveable lowers the value before it checks it.
	/// </summary>
	int m_Hp;

	/// <summary>
	/// Also rewritten to each cell a fall passes through, so after a fall it holds the landing cell
	/// that is sent to FallingComplete.
	/// </summary>
	Common.BoardPosition Position_Prev;			// Sliding(prev --> target), RollBack(target --> prev)
	Common.BoardPosition Position_Target;					// 실시간 게임 보드 위치

	float Falling_time;

	/// <summary>
	/// Kept as a field so the snap after the loop in Falling_Roots can reuse the last step's
	/// target.
	/// </summary>
	Vector2 Falling_target;
	
	/// <summary>
	/// m_Sprite is the base image and m_SpriteSub1 the Vine/Ice overlay. m_SpriteSub2 is only ever
	/// switched off here, by BlockEffect_Off.
	/// </summary>
	SpriteRenderer m_Sprite;
	SpriteRenderer m_SpriteSub1;
	SpriteRenderer m_SpriteSub2;
	Transform mTransform;

    void Awake()
	{
		Position_Prev = new Common.BoardPosition(0,0);
		Position_Target = new Common.BoardPosition(0,0);
		
		mTransform = GetComponent<Transform>();
		m_Sprite = mTransform.GetComponent<SpriteRenderer> ();
		// Requires at least two children with a SpriteRenderer: child 0 feeds the overlay and
		// child 1 the effect layer.
		m_SpriteSub1 = mTransform.GetChild (0).GetComponent<SpriteRenderer> ();
		m_SpriteSub2 = mTransform.GetChild (1).GetComponent<SpriteRenderer> ();

		Block_state = Block_State.Idle;
		// 99 is the no-special value that ChangeNextSpecial and InitializeMe also use.
		m_SpecialType = 99;
		m_SpecialType_next = 99;
	}
	
	// 일반타일
	public void Create(int normal, int hp, Block_Kind kind = Block_Kind.Normal)
	{
		// For Normal, Vine and Ice, normal picks the base sprite; Vine and Ice also keep hp and
		// use it to pick the overlay sprite. Box and NoneBlock use hp as the index of their own
		// base sprite. Box, NoneBlock and Ribbon leave m_SpriteSub1 as it was.
		switch (kind)
		{
		case Block_Kind.Normal:
			m_Sprite.sprite = SpriteBlock_Memory(Block_Kind.Normal, normal);
			m_Sprite.color = Color.white;
			m_Hp = 0;
			m_NormalType = normal;

			m_SpriteSub1.color = Color.clear;
			m_SpriteSub1.enabled = false;
			break;
		case Block_Kind.Vine:
			m_SpriteSub1.sprite = SpriteBlock_Memory(kind, hp);
			m_SpriteSub1.color = Color.white;
			m_SpriteSub1.enabled = true;
			m_NormalType = normal;
			
			m_Sprite.sprite = SpriteBlock_Memory(Block_Kind.Normal, normal);
			m_Sprite.color = Color.white;
			m_Hp = hp;
			break;
		case Block_Kind.Ice:
			m_SpriteSub1.sprite = SpriteBlock_Memory(kind, hp);
			m_SpriteSub1.color = Color.white;
			m_SpriteSub1.enabled = true;
			m_NormalType = normal;
			
			m_Sprite.sprite = SpriteBlock_Memory(Block_Kind.Normal, normal);
			m_Sprite.color = Color.white;
			m_Hp = hp;
			break;
		case Block_Kind.Box:
			m_NormalType = 99;
			
			m_Sprite.sprite = SpriteBlock_Memory(kind, hp);
			m_Sprite.color = Color.white;
			m_Hp = hp;
			break;			
		case Block_Kind.NoneBlock:
			m_NormalType = 99;
			
			m_Sprite.sprite = SpriteBlock_Memory(kind, hp);
			m_Sprite.color = Color.white;
			m_Hp = hp;
			break;
		case Block_Kind.Ribbon:
			m_NormalType = 99;			

			// Ribbon always takes sprite index 0 of its array.
			m_Sprite.sprite = SpriteBlock_Memory(kind);
			m_Sprite.color = Color.white;
			m_Hp = 0;
			break;
		}

		
		Block_kind = kind;
		// Stabilize makes a newly created piece fallable at once.
		Block_state = Block_State.Stabilize;		
	}

	/// <summary>
	/// Same setup as the Ribbon branch of Create, but it leaves Block_state unchanged.
	/// </summary>
	public void CreateRibbon()
	{
		m_NormalType = 99;			

		m_Sprite.sprite = SpriteBlock_Memory(Block_Kind.Ribbon);
		m_Sprite.color = Color.white;
		m_Hp = 0;
		Block_kind = Block_Kind.Ribbon;
	}
	
	// 일반블럭에 한해 같은 일반 블럭으로 변경시킬때. (연금발 Lv1 기능)
	public void Change_Normal_Type(int type)
	{		
		// Replaces only the base sprite, so an overlay or special type set earlier stays as it
		// was.
		m_Sprite.sprite = SpriteBlock_Memory(Block_Kind.Normal, type);
		
		m_NormalType = type;
	}

	/// <summary>
	/// Fixed counts per kind. Any value outside the enum gives 0.
	/// </summary>
	public static int GetBlockCount(Block_Kind kind)
	{
		switch (kind)
		{
		case Block_Kind.Normal:
			return 7;
		case Block_Kind.Vine:
			return 3;				
		case Block_Kind.Ice:
			return 3;
		case Block_Kind.Box:
			return 3;
		case Block_Kind.NoneBlock:
			return 3;
		case Block_Kind.Ribbon:
			return 1;
		}
        return 0;
	}
	
	// 스페셜 블럭의 종류를 지정해준다.
	public bool ImmediatelyChangeSpecial(int type)
	{
		// Refused for Ribbon, Box and NoneBlock, which IsMatchable rejects. Vine and Ice pieces
		// can still take a special.
		if (IsMatchable() == true)
		{
			Change_Special(type);
			return true;
		}
		return false;
    }
	
	public bool SetNextSpecial(int type)
	{
		if (IsMatchable() == true)
		{
			m_SpecialType_next = type;
			return true;
		}
		return false;
	}
	
	public bool ChangeNextSpecial()
	{
		// 99 means nothing was queued, so the sprite is left alone.
		if (m_SpecialType_next == 99)
		{
			return false;
		}
		
		Change_Special(m_SpecialType_next);
		// Cleared after use, so a second call returns false.
		m_SpecialType_next = 99;
		
		return true;
	}
	
	private void Change_Special(int type)
	{
		Debug.Log ("@@ type : " + type);
		string normal;

		// Type 0 takes its image from the special list alone and drops the normal type. Any other
		// type joins the normal image name with the special suffix, so m_NormalType must still be
		// a valid index and not 99.
		if (type == 0)
		{
			normal = Common.ImageBlock_TypeSpecial[type];

			m_NormalType = 99;
			PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Rainbow_block, mTransform.localPosition, false, this.transform);
		}
		else
		{
			normal = Common.ImageBlock_Normal[m_NormalType] + Common.ImageBlock_TypeSpecial[type];
		}

		// Loaded straight from the asset bundle by name, not from the cached static arrays.
		m_Sprite.sprite = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Puzzle_Texture.GetDescription(), normal);
		m_Sprite.color = Color.white;
				
		m_SpecialType = type;		
	}
	
    public Block_Kind getKind ()
	{
		return Block_kind;
	}
	
	public int getType_Special ()
	{		
		return m_SpecialType;
	}
	
	public int getType_Special_next ()
	{		
		return m_SpecialType_next;
	}
	
	public int getType_Normal ()
	{		
		return m_NormalType;
    }

	public int getType_Hp()
	{
		return m_Hp;
	}
	
	void SetType (int type)
	{
		m_NormalType = type;
    }

	public int GetTargetBoardX()
	{
		return Position_Target.x;
	}

	public void SetTargetBoardX (int x)
	{
		Position_Target.x = x;
	}
	
	public int GetTargetBoardY()
	{
		return Position_Target.y;		
	}
	
	public void SetTargetBoardY (int y)
	{
		Position_Target.y = y;
    }

    public void SetPrevTargetBoardX(int x)
    {
        Position_Prev.x = x;
    }
    public void SetPrevTargetBoardY(int y)
    {
        Position_Prev.y = y;
    }

    public int GetPrevTargetBoardX()
	{
		return Position_Prev.x;
    }
	
	public int GetPrevTargetBoardY()
	{
		return Position_Prev.y;		
    }

    public bool IsFalling ()
	{
		if (Block_state == Block_State.Falling)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsStabilize()
	{
		if (Block_state == Block_State.Stabilize)
		{
			return true;
		}
		
		return false;
	}

	public bool IsFallable()
	{
		// Vine and Box never fall. Other kinds fall only while Falling or Stabilize, so pieces in
		// Swap, RollBack, Remove, Idle, SpecialReady or Tutorial stay put.
		if (Block_kind == Block_Kind.Vine || Block_kind == Block_Kind.Box)
		{
			return false;
        }

		if (IsFalling() == true || IsStabilize() == true)
		{
			return true;
		}		
		
		return false;
	}
	
	public bool IsRemoving()
	{
		if (Block_state == Block_State.Remove)
		{
			return true;
		}
		
		return false;
	}
	
	public bool IsControllable ()
	{
		// Vine, Ice and Box pieces refuse control whatever their state.
		if (Block_kind == Block_Kind.Vine || Block_kind == Block_Kind.Ice || Block_kind == Block_Kind.Box) 
		{
			return false;
		}
		
		return true;		
	}
	
	public bool IsMatchable()
	{
		// Ribbon, Box and NoneBlock are excluded. This check also gates SetNextSpecial and
		// ImmediatelyChangeSpecial.
		if (Block_kind == Block_Kind.Ribbon || Block_kind == Block_Kind.Box || Block_kind == Block_Kind.NoneBlock)
		{
			return false;
		}
		
		return true;		
	}

	public bool IsAdjacentDetectable()
	{
		// True only for Box and NoneBlock, the same two kinds whose damage can return true once hp
		// is below zero.
		if (Block_kind == Block_Kind.Box || Block_kind == Block_Kind.NoneBlock)
		{
			return true;
		}
		
		return false;		
	}

	// 보드에 위치하고 있을 때, 쌓여있는 상태가 아닐 때!
	public bool IsIdleBlock ()
	{
	    if (Block_state == Block_State.Idle)
		{
			return true;
		}
		
		return false;
	}

	// 다른 블럭과 스왑 
	public void ProcessSliding()
	{
		// MoveTo reads this state when it ends and calls SlidingComplete.
		Block_state = Block_State.Swap;
		// The start cell comes from where the piece is drawn; Position_Target must already hold
		// the destination before this call.
		Position_Prev.x = Common.ComputeBoardX(mTransform.localPosition.x); 
		Position_Prev.y = Common.ComputeBoardY(mTransform.localPosition.y);
		{
			Vector2 target = Common.ComputeXY(Position_Target.x, Position_Target.y);
			StartCoroutine(MoveTo(0.15f, target));
		}
	}
	
	// 서로 슬라이딩 종료 후 원래 위치로 돌아가는 경우
	public void Rollback()
	{
		// Returns to Position_Prev as ProcessSliding recorded it, so that call must come first.
		// This move takes 0.2 s against 0.15 s for the swap.
		Block_state = Block_State.RollBack;
		
		Vector2 v = Common.ComputeXY(Position_Prev.x, Position_Prev.y);				
		StartCoroutine(MoveTo(0.2f, v));
	}
	
	// 슬라이딩 혹은 롤백 종료 동작을 담당
	IEnumerator MoveTo(float time, Vector2 target)
	{		
		float timer = 0;
		Vector2 start = mTransform.localPosition;

		// Turns the duration into a rate. For 0.15 s the timer grows by about 6.67 per second and
		// reaches 1 after about 0.15 s.
		time = (1 / time);
		// The <= test allows one more step after timer reaches exactly 1; Lerp clamps any t above
		// 1 to the target.
		while(timer <= 1)
		{
			timer = timer + (Time.deltaTime * time);
			mTransform.localPosition = Vector2.Lerp(start, target, timer);
			yield return null;
		}
		
		mTransform.localPosition = target;
		
		// The state set by ProcessSliding or Rollback decides which PuzzleManager callback runs.
		// Any other state at this point only logs an error, and no callback fires.
		switch(Block_state)
		{
			case Block_State.Swap:
                SlidingComplete();
                break;
			case Block_State.RollBack:
                RollBackComplete();
                break;
			default:
				Debug.LogError("Puzzle_Block.MoveTo() : Impossible Block State.");
				break;
		}
	}
	
	void SlidingComplete()
	{
		// State is set before the callback, so the piece already counts as fallable while
		// PuzzleManager handles the finished swap.
		Block_state = Block_State.Stabilize;
		PuzzleManager.Instance.SlidingFinished(Position_Prev.x, Position_Prev.y, Position_Target.x, Position_Target.y);
	}
	
	void RollBackComplete()
	{
		Block_state = Block_State.Stabilize;
		PuzzleManager.Instance.RollBackFinished();		
	}
	
	public void ProcessFalling_Root(List<Common.BoardPosition> roots, int delay, bool side)
	{
		// Falling is set before the delay, so IsFalling is already true while the piece waits.
		Block_state = Block_State.Falling;
		StartCoroutine(Falling_Roots(roots, delay, side));		
	}


    IEnumerator Falling_Roots(List<Common.BoardPosition> roots, int delay, bool side)
    {
        if (delay > 0)
        {
            // Staggered start: delay 3 waits 3 × 0.126 = 0.378 s.
            yield return new WaitForSeconds(delay * 0.126f);
        }

        float timer = 0;        
        // Reversed in place, so the caller's list is changed, its original last entry is visited
        // first, and it is empty when the fall ends.
        roots.Reverse();        

        while (roots.Count > 0)
        {
            timer = 0;

            Vector2 start = mTransform.localPosition;

            Common.BoardPosition NextPosition = roots[0];            
            Falling_target = Common.ComputeXY(NextPosition.x, NextPosition.y);

            // Each cell step starts fast and then slows. The timer rises by about 17.9 per second
            // until 0.5 (about 0.028 s), then by about 7.9 per second for the rest (about 0.063
            // s), so one cell takes about 0.09 s.
            while (timer < 1)
            {                
                if (timer < 0.5f)
                {
                    timer = timer + (Time.deltaTime * (1 / 0.084f) * 1.5f);
                }
                else
                {
                    timer = timer + (Time.deltaTime * (1 / 0.084f) / 1.5f);
                }                                        
                               
                mTransform.localPosition = Vector2.Lerp(start, Falling_target, timer);
                yield return null;
            }

            // Position_Prev tracks the last cell reached, and FallingCompleteHandler reports it as
            // the landing cell.
            Position_Prev.x = NextPosition.x;
            Position_Prev.y = NextPosition.y;            

            if(roots.Count > 0)
            {
                roots.RemoveAt(0);
            }                        
        }
        SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_FillUp.GetDescription());
        // If roots was empty, no step ran and this snaps to whatever Falling_target held from an
        // earlier fall.
        mTransform.localPosition = Falling_target;        
        FallingCompleteHandler(side);
    }
    
    private void FallingCompleteHandler(bool side)
	{
		Block_state = Block_State.Stabilize;
		
		Animator anim = null;
		// An Animator is passed only when side is false. For side falls PuzzleManager receives
		// null.
		if (side == false)
			anim = GetComponent<Animator>();
		
		PuzzleManager.Instance.FallingComplete(Position_Prev.x, Position_Prev.y, Position_Target.x, Position_Target.y, anim);		
	}

	public bool IsAddDemageRemoveable()
	{
		// Hp drops before the kind is checked. Ice created with hp 0 goes to -1 and turns Normal
		// on its first hit, while Ice with hp 2 goes to 1 and shows overlay sprite 1.
		m_Hp--;

	    switch (Block_kind)	   
	    {
	        // Normal pieces are always removable here, and Ribbon never is.
	        case Block_Kind.Normal:	            
                return true;	            
	        case Block_Kind.Ribbon:
	        break;	        	    
		    case Block_Kind.Ice:
				PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Ice, mTransform.localPosition);

				// Breaking the ice turns the piece Normal and hides the overlay, but still returns
				// false, so the piece stays on the board.
				if (m_Hp < 0)
				{
					Block_kind = Block_Kind.Normal;
					
					
					m_SpriteSub1.color = Color.clear;
					m_SpriteSub1.enabled = false;
					
					PuzzleManager.Instance.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Ice);			    	
				}
				else
				{
					m_SpriteSub1.sprite = SpriteBlock_Memory(getKind(), m_Hp);
				}
	        break;	    					
		    case Block_Kind.Vine:
				PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Vine, mTransform.localPosition);

				if (m_Hp < 0)
				{
					Block_kind = Block_Kind.Normal;
					
					m_SpriteSub1.color = Color.clear;
					m_SpriteSub1.enabled = false;
					
					PuzzleManager.Instance.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Vine);
				}
				else
				{
					m_SpriteSub1.sprite = SpriteBlock_Memory(getKind(), m_Hp);
				}
            break;
            
            case Block_Kind.NoneBlock:
				PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Cake, mTransform.localPosition);

				// Box and NoneBlock return true only once hp falls below zero, after reporting
				// their mission.
				if (m_Hp < 0)
				{
					PuzzleManager.Instance.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_NoneBlock);
					return true;
				}
				else
				{
					m_Sprite.sprite = SpriteBlock_Memory(getKind(), m_Hp);	
				}
            break;
	    
	        case Block_Kind.Box:
				PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Stone, mTransform.localPosition);

				if (m_Hp < 0)
				{
					PuzzleManager.Instance.MissionManager.Mission_Check(Puzzle_Data.Mission_Type.Mission_Box);
					return true;
				}
				else
				{
					m_Sprite.sprite = SpriteBlock_Memory(getKind(), m_Hp);
				}
            break;
		}

		
		return false;
	}
	
	public void ImmediatelyReleaseFromParent()
	{
		// Resets at once, without the effect or fade of RemoveFromParents.
		InitializeMe();
    }

	public void Destroy_Rainbow()
	{
		// Unity's Destroy takes effect at the end of the frame, so childCount and the child
		// indices stay stable during this loop.
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).name.Contains ("rainbowblock"))
			{
		         Destroy(transform.GetChild(i).gameObject);
		    }
		}
	}
	
	public void RemoveFromParents ()
	{				
		// The effect plays at the board cell held in Position_Target, not at the piece's drawn
		// position.
		PuzzleManager.EffectControl.Play_Effect (PuzzleEffect_Control.Effect_Kind.Block, 
		                                         Common.ComputeXY(Position_Target.x, Position_Target.y));

		Debug.Log ("Block.RemoveFromParents() : I die. " + Position_Target.x + ", " + Position_Target.y);
		
		ReleaseFromParents();				
	}
	
	public void ReleaseFromParents ()
	{				
		// The Remove state keeps the piece out of IsFallable until InitializeMe sets Idle.
		Block_state = Block_State.Remove;		
		StartCoroutine(Remove());		
	}
	
	IEnumerator Remove ()
	{
		float timer = 0f;
		Color end = new Color (1f, 1f, 1f, 0f);
		while (timer < 1)
		{
			// Fades to transparent over 0.3 s. The overlay fades too, but only when it is enabled.
			timer = timer + (Time.deltaTime * (1f / 0.3f));
			m_Sprite.color = Color.Lerp(Color.white, end , timer);
			if (m_SpriteSub1.enabled == true)	m_SpriteSub1.color = Color.Lerp (Color.white, end, timer);
			yield return null;
		}
		
		InitializeMe();	       
	}
	
	public void InitializeMe()
	{		
		Block_state = Block_State.Idle;
		Block_kind = Block_Kind.Normal;
		
		// The piece is parked off board rather than destroyed.
		mTransform.localPosition = Common.BALL_OUT_POSITION;
		
		m_SpriteSub1.enabled = false;

        m_NormalType = 99;
		m_SpecialType = 99;
		
		m_Sprite.color = Color.white;

		BlockEffect_Off ();
    }
	
	public void BlockEffect_Off()
	{		
		m_SpriteSub2.enabled = false;
	}
	
    public void SetTargetPosition(Vector2 targetPosition)
	{
		mTransform.localPosition = targetPosition;
	}
	
	public Vector3 GetCurrentPosition()
	{
		return mTransform.localPosition;
	}
	
	public Common.BoardPosition GetTargetPosition()
	{
		return Position_Target;
	}

	public void Set_SpecialReady()
	{
		Debug.Log ("Block.Set_SpecialReady  : " + GetTargetBoardX () + ", " + GetTargetBoardY() + " / " + m_SpecialType);
		Block_state = Block_State.SpecialReady;
		// Clears the special type but keeps the sprite. Free_SpecialReady only returns the state
		// to Stabilize and does not restore the type.
		m_SpecialType = 99;
    }

	public void Free_SpecialReady()
	{
		Debug.Log ("Block.Free_SpecialReady : " + GetTargetBoardX () + ", " + GetTargetBoardY() + " / " + m_SpecialType);
		Block_state = Block_State.Stabilize;
	}

	/// <summary>
	/// Shared by all pieces and filled by Initial_Resources. They are null until then, so
	/// SpriteBlock_Memory cannot be used before it runs.
	/// </summary>
	public static Sprite[] Sprite_Block_Normal;
	public static Sprite[] Sprite_Block_Braker;
	public static Sprite[] Sprite_Block_Ice;
	public static Sprite[] Sprite_Block_Box;
	public static Sprite[] Sprite_Block_NoneBlock;
	public static Sprite[] Sprite_Block_Item;
	public static Sprite[] Sprite_Block_Effect;

	/// <summary>
	/// AssetBundle_Manager.instance must already serve the puzzle texture bundle. This also fills
	/// three Tile_Puzzle sprite fields.
	/// </summary>
	public static void Initial_Resources()
	{
		Loaded_PuzzleSprites (ref Sprite_Block_Normal, Common.ImageBlock_Normal);
		Loaded_PuzzleSprites (ref Sprite_Block_Braker, Common.ImageBlock_Vine);
		Loaded_PuzzleSprites (ref Sprite_Block_Ice, Common.ImageBlock_Ice);
		Loaded_PuzzleSprites (ref Sprite_Block_Box, Common.ImageBlock_Box);
		Loaded_PuzzleSprites (ref Sprite_Block_NoneBlock, Common.ImageBlock_NoneBlock);
		Loaded_PuzzleSprites (ref Sprite_Block_Item, Common.ImageBlock_Ribbon);
		Loaded_PuzzleSprites (ref Sprite_Block_Effect, Common.ImageBlock_Effect);
		Loaded_PuzzleSprites (ref Tile_Puzzle.Sprite_Tile_Pass, Common.ImageTile_Pass);
        Loaded_PuzzleSprites(ref Tile_Puzzle.Sprite_Tile_Normal, Common.ImageTile_Normal);
		Loaded_PuzzleSprites (ref Tile_Puzzle.Sprite_Tile_Decrease, Common.ImageTile_Decrease);
	}

	/// <summary>
	/// Single-sprite overload, used for the Tile_Puzzle fields.
	/// </summary>
	private static void Loaded_PuzzleSprites(ref Sprite sprites, string names)
	{
		sprites = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Puzzle_Texture.GetDescription(), names);
	}
	
	private static void Loaded_PuzzleSprites(ref Sprite[] sprites, string[] names)
	{
        // The array length follows the name list, so each sprite index matches the same index in
        // the Common name table.
        sprites = new Sprite[names.Length];
        
		for (int i = 0; i < sprites.Length; i++)
		{
			sprites[i] = AssetBundle_Manager.instance.LoadAsset_Sprite(Const.AssetBundles.Puzzle_Texture.GetDescription(), names[i]);
		}		
	}

	public static Sprite SpriteBlock_Memory(Block_Kind kind, int type = 0)
	{
		// type must lie within the kind's array. An unknown kind gives null.
		switch (kind)
		{
			case Block_Kind.Normal:			
				return Sprite_Block_Normal[type];
			case Block_Kind.Vine:
				return Sprite_Block_Braker[type];
			case Block_Kind.Ice:
				return Sprite_Block_Ice[type];
			case Block_Kind.Box:
				return Sprite_Block_Box[type];
			case Block_Kind.NoneBlock:
				return Sprite_Block_NoneBlock[type];
			case Block_Kind.Ribbon:
				return Sprite_Block_Item[type];
		}
		
		return null;
	}
}
