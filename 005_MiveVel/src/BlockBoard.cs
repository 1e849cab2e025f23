/*
 * Runs a grid match puzzle board: it lays out the grid, fills it, finds same-color groups and
 * crushes them, drops bricks into empty cells, and handles hints, shuffles, the hammer item and
 * the end of a stage. Board state lives in BoardData, while BlockCrusher does the destroying and
 * schedules the next scan. One cycle goes ScanCrush, then the crusher, then ScanDrop, where each
 * falling brick reports to AfterDrop, and the last one to land triggers another crush scan. Sort
 * must run first, because it sets X, Y and the grids and then calls Initialize. After a clear,
 * Co_BonusStar turns leftover turns into bonus, and ScanBonus raises PuzzleEnd once no special
 * blocks remain.
 */
using System.Collections;
using System.Collections.Generic;
using Petito_Share.ClientServerPacket;
using static Petito_Share.Petito_Enum;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using Facebook.Unity;
using Petito_Share;
using UnityEngine.SceneManagement;
using ConsumableItem = Petito_Share.ClientServerPacket.ShareFormat.ConsumableItem;
using RewardItem = Petito_Share.ClientServerPacket.ShareFormat.RewardItem;

public class BlockBoard : Board
{
    public Camera PuzzleCamera;
    public GameObject Brighter;
    public GameObject MaskDown;
    public GameObject LuckyBonusCanvas;
    public GameObject Tutorial;
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened board.
	/// </summary>
	public static BlockBoard Instance;
	/// <summary>
	/// Filled in Initialize by GetComponentsInChildren, which skips inactive objects, so only the
	/// rows and columns Sort left active are collected.
	/// </summary>
	private Brick[] bs;

	/// <summary>
	/// Number of bricks still falling: ScanDrop adds one per drop, AfterDrop removes one, and
	/// reaching zero starts the next crush scan.
	/// </summary>
	private int dropBlockCount;
	private PathFinder pathFinder;
	/// <summary>
	/// Match groups of the current scan; when two groups merge, the absorbed one is removed so each
	/// matched brick belongs to one listed group.
	/// </summary>
	private List<MatchGroup> groups = new List<MatchGroup>();
	private BlockCrusher crusher;

	/// <summary>
	/// Pending Co_ShowHint, kept so ShowHint and HideHint can cancel it.
	/// </summary>
	private Coroutine hintCoroutine;
	
	void Awake()
    {
		Instance = this;
		crusher = GetComponent<BlockCrusher>();
	}

	void Start()
    {
        BoardData.UserActionStep++;
	}

	/// <summary>
	/// Sizes the board to X by Y, allocates fresh BoardGrid and PathGrid, centers the camera and
	/// re-registers every brick through Initialize.
	/// </summary>
	public void Sort(int X, int Y)
    {
		Debug.LogFormat("sort {0}, {1}", X, Y);
		this.X = X;
		this.Y = Y;
		BoardData.X = X;
		BoardData.Y = Y;

		BoardData.BoardGrid = new Grid(X, Y);
		BoardData.PathGrid = new Grid(X, Y);

		//카메라 이동
		PuzzleCamera.transform.parent.localPosition = new Vector3((X - 1)* 0.5f, (Y - 1) * -0.5f, -10);
		// Example with X=7, Y=9: the camera parent goes to (3, -4), the middle of cells 0..6 by
		// 0..-8, and the mask to (3, -9), one unit under the bottom row.
		MaskDown.transform.position = new Vector3((X - 1) * 0.5f, -Y);

		//블록 활성
		for (int i = 0; i < transform.childCount; i++)
	    {
		    Transform v = transform.GetChild(i);
		    // Row children at index Y or above are hidden; within each row, columns at X or above
		    // are hidden too.
		    v.gameObject.SetActive(i < Y);

		    for (int j = 0; j < v.childCount; j++)
		    {
				Transform b = v.GetChild(j);
				b.gameObject.SetActive(j < X);
				// World x equals the column and world y the negated row; InitBlock reads the grid
				// coordinates back from this position.
				b.transform.position = new Vector2(j, -i);
			}
		}

		//보드 초기화
		Initialize();
	}

	//보드 초기화
	public override void Initialize()
	{
		//인게임에 쓸 블럭 초기화
		bs = GetComponentsInChildren<Brick>();
		// A new PathFinder replaces any earlier one together with anything it had cached.
		pathFinder = new PathFinder();
		
		//블럭 모양 변화 중지 & 인베스 텅
		foreach(Brick b in bs)
		{
			b.StopChangeFace();
			// Registers the brick in BoardGrid at the cell given by its current position.
			InitBlock(b);
		}

		//지울 블럭 초기화
		BoardData.BlocksPool.Clear();
		BoardData.BlocksCrushed.Clear();
		Transform pool = transform.Find("Pool");
		pool.gameObject.SetActive(true); //일단 Enable
		foreach(Transform t in pool)
		{
			// Pooled objects are parked far off the grid and then deactivated, and are kept in
			// BlocksPool.
			t.position = new Vector2(100, 100);
			BoardData.BlocksPool.Add(t.gameObject);
			t.gameObject.SetActive(false);
		}
	}

	//블럭 초기설정
	private void InitBlock(Brick b)
	{
		b.Init();

		//보드판 좌표에 올림
		int x = (int)b.transform.position.x;
		// Rows run downward, so a brick at (3, -4) becomes x=3, y=4; anything outside 0..X-1 or
		// 0..Y-1, such as a position of (100, 100), is left off the grid.
		int y = -(int)b.transform.position.y;
		if (x < 0 || x >= X || y < 0 || y >= Y)
		{
			return;
		}

		b.X = x;
		b.Y = y;
		BoardData.BoardGrid.Add(b);
    }

	//보드판 랜덤으로 채우기
	public void RandomBoard()
	{
		// Visits every cell, bottom row first, and gives each one random brick data.
		for (int i = Y - 1; 0 <= i; i--)
		{
			for (int j = 0; j < X; j++) {
				Brick b = BoardData.GetBlock(j, i);
				BrickData data = BoardData.GetRandomData();
				b.SetBlockData(data);
				b.RefreshSprite();
			}
		}
	}

	public void StartGame()
	{
		// After five or more stage failures, the lucky bonus canvas is shown.
		if (UserInfo.User_StageFailCount >= 5)
        {
            LuckyBonusCanvas.SetActive(true);
        }

	    Brighter.SetActive(true);
    }

	//아이템 뽑기
	public void SetOutItem()
	{
		List<ConsumableItem> consumeList = Bridge_PuzzleData.GetPuzzleItem_ConsumeList();
		// With no consumable items, the board is left unchanged.
		if (0 == consumeList.Count)
		{
			return;
		}

		//체인지 블럭을 설치할 수 있는 블럭들 (빈칸, 장애물, 목표 등은 업어요!)
		List<Brick> changeList = new List<Brick>();
		for (int y = Y - 1; 0 <= y; y--)
		{
			for (int x = 0; x < X; x++) {
				Brick b = BoardData.GetBlock(x, y);
				//NORMAL 블록만
				if (b.Data.Type == BlockType.NORMAL && b.Data.CoverLevel <= 0) {
					changeList.Add(b);
				}
			}
		}

		//아이템 설치
		for (int i=0; i < consumeList.Count;++i)
		{
			ConsumableItem ci = consumeList[i];
			// Items with a count of zero or less place nothing; any other item converts exactly
			// one brick, whatever its count.
			if (0>=ci.Count)
			{
				continue;
			}
			
			// The index is drawn before the switch, so a NONE item uses a draw but changes
			// nothing.
			int r = Random.Range (0, changeList.Count);

			switch(ci.ConsumableItemType)
			{
				case ConsumableItemTypes.NONE:
					break;
				//무작위 체인지 블럭 1개 넣기
				case ConsumableItemTypes.STRAIGHT_LINE:
					// Random.Range(0, 2) on ints yields 0 or 1, giving an even chance of vertical
					// or horizontal.
					changeList[r].Data.Type = (Random.Range(0, 2) != 0 ? BlockType.LINE_VERTICAL : BlockType.LINE_HORIZONTAL);
					changeList[r].RefreshSprite();
					FXPlayer.Instance.Show(FXType.CHANGE_BLOCK, changeList[r].transform.position);
					SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Add_Item);	
					// Removing the converted brick keeps a later item from landing on the same
					// cell.
					changeList.RemoveAt(r);
				break;
				case ConsumableItemTypes.RANGE:
					changeList[r].Data.Type = BlockType.BOMB;
					changeList[r].RefreshSprite();
					FXPlayer.Instance.Show(FXType.CHANGE_BLOCK, changeList[r].transform.position);
					SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Add_Item);	
					changeList.RemoveAt(r);
				break;

                //레인보우 블록 1개 넣기
				case ConsumableItemTypes.CHOICE:
                	changeList[r].Data.Type = BlockType.RAINBOW;
                    // A NONE color never matches in MatchTwoBlocks, so the rainbow brick is not
                    // crushed by ordinary color matching.
                    changeList[r].Data.Color = BlockColor.NONE;
                    changeList[r].RefreshSprite();
                    FXPlayer.Instance.Show(FXType.CHANGE_BLOCK, changeList[r].transform.position);
					SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Add_Item);	
					changeList.RemoveAt(r);
				break;
		    }
		}

		//아이템 소비 리스트 초기화
		Bridge_PuzzleData.Reset_ConsumeList();
	}

	//블럭 스캔
	public bool ScanCrush()
	{
		bool result = false;

		//새로 생성될 위치 기록 초기화
		BoardData.NewBlockPosition.Clear();
		
		// Groups and each brick's Group are reset first, because MatchTwoBlocks reads Group to
		// decide whether to create, extend or merge groups.
		groups.Clear(); //일단 그룹 초기화
		//그룹 값 초기화
		for (int i = 0; i < X; i++)
		{
			for (int j = 0; j < Y; j++)
			{
				Brick b = BoardData.GetBlock(i, j);
				b.Group = null;
			}
		}
		//매치 체크
		for (int i = 0; i < X; i++)
        {
            for (int j = 0; j < Y; j++)
			{
				Brick b1 = BoardData.GetBlock(i, j);
				// A seed counts as old when its step is below BlockWorkStep - 1; with
				// BlockWorkStep 10, a seed at step 8 qualifies, while one at step 9 goes to the
				// else branch and is color-matched like any brick.
				if (b1.Data.Type == BlockType.SEED && b1.BlockWorkStep < (BoardData.BlockWorkStep - 1))
				{
					if (BoardData.SeedClearPosition.Contains(new Vector2(i, j)))
					{
						result = true;
						BoardData.SeedCount--;
						BoardData.NeedToRefreshSeed = true;
						crusher.HitSeedBlock(b1);
					}
				}

				else
				{
					// Each cell is compared only with its right and lower neighbors, which still
					// covers every adjacent pair once; a null neighbor past the edge makes
					// MatchTwoBlocks return false.
					MatchTwoBlocks(b1, BoardData.GetBlock(b1.X + 1, b1.Y));
					MatchTwoBlocks(b1, BoardData.GetBlock(b1.X, b1.Y + 1));
				}
			}
		}

		//파괴하기
		foreach (MatchGroup g in groups)
		{
			// The result is true if any group actually crushes.
			if (g.Crush(false))
			{
				FXPlayer.Instance.GlobalSpeed = 0.0f;
				result = true;
			}
		}

		Debug.Log("ScanCrush " + result);
		return result;
    }

	//블럭 조합 검사
	public void ScanBonus()
	{
		// Hits every line, bomb and rainbow brick and counts each in BonusBlock.
		bool result = false;
		for (int i = 0; i < X; i++)
        {
            for (int j = 0; j < Y; j++)
			{
				Brick b = BoardData.GetBlock(i, j);
				switch(b.Data.Type)
				{
					case BlockType.LINE_HORIZONTAL:
					case BlockType.LINE_VERTICAL:
					case BlockType.BOMB:
					case BlockType.RAINBOW:
						result = true;
						BoardData.BonusBlock++;
						crusher.HitBlock(b);
					break;
				}
			}
		}

		// With no special brick left, PuzzleEnd is raised with Game_StageExit as its callback,
		// together with the bonus turn and block totals.
		if (!result)
		{
			//아이템 사용완료 - 게임종료
			DataBox.Excute_ExternalEventCommand_CL<Bridge_PuzzleData.PuzzleEnd>(new Bridge_PuzzleData.PuzzleEnd(Game_StageExit, true, BoardData.BonusTurn, BoardData.BonusBlock));
		}
	}

	//스캔 드랍
	public void ScanDrop()
	{
		Debug.Log("ScanDrop");
		// A combo step is counted on every drop pass.
		ComboScore.Combo();

		bool result = false;
		List<Brick> drops = new List<Brick>();

		//채워질 블럭 세팅
		for (int i = Y - 1; 0 <= i; i--)
		{
			for (int j = 0; j < X; j++)
			{
				// Going bottom-up lets lower empty cells claim a falling brick first.
				Brick b = BoardData.GetBlock(j, i);
				if (b.IsEmpty())
				{
					// The source brick is marked Empty and ToDrop, so a higher empty cell treats
					// it as a hole and pulls from farther up or spawns.
					Brick drop = pathFinder.FindDropBlock(b);
					if (drop != null)
					{
						result = true;
						drop.Empty = true;
						drop.ToDrop = true;
						dropBlockCount++;
						drops.Add(drop);
					}
					//새로 생성될 블럭 있음.
					else if(b.Crushed || b.ToDrop)
					{
						// When nothing can fall in but the cell was crushed or vacated, a
						// transparent empty brick is registered there.
						Brick newBlock = BoardData.CreateEmptyBlock();
						newBlock.SetColor(Color.clear);
						newBlock.transform.position = new Vector2(j, -i);
						InitBlock(newBlock);
						newBlock.Empty = true;
					}
				}
			}
		}

		//무브
		foreach(Brick b in drops)
		{
			// Each brick calls AfterDrop when it lands.
			b.Drop(AfterDrop);
		}

		// When nothing falls, AfterDrop never runs, so the rescan is scheduled here after 0.5
		// seconds.
		if (!result)
		{
			crusher.WaitScanCrush(0.5f);
		}
    }
	
	//힌트 체크 & 표시
	public bool CheckHint()
	{
		// Clears the previous hint, prefers a special-block move and falls back to a normal match;
		// only a positive score is stored, and the return says whether any move exists.
		BoardData.hintData = null;
		
		//1.5 스페셜 힌트
		HintData hintsp = HintChecker.HintSpecialMatch();
		Debug.LogFormat("SPECIAL score : {0} / active : {1} / target : {2}", hintsp.Score, hintsp.Active, hintsp.Target);

		if (0 >= hintsp.Score)
		{
			hintsp = HintChecker.HintNormalMatch();
			Debug.LogFormat("NORMAL score : {0} / active : {1} / target : {2}", hintsp.Score, hintsp.Active, hintsp.Target);
		}

		if (0 < hintsp.Score)
		{
			BoardData.hintData = hintsp;
		}
		Debug.Log("CheckHint " + hintsp.Score);
		return hintsp.Score > 0;

	}
	
	public void ShowHint()
    {
        // Restarts the hint timer, so only one pending hint exists.
        if (null != hintCoroutine)
        {
            StopCoroutine(hintCoroutine);
        }
        hintCoroutine = StartCoroutine(Co_ShowHint());
    }

    public void HideHint()
    {
        if (null != hintCoroutine)
        {
            StopCoroutine(hintCoroutine);
        }

        // Clears the highlights but keeps hintData, so a later ShowHint can reuse it.
        if (BoardData.hintData != null)
        {
            BoardData.hintData.Active.Hint(false, Direction.NONE);
            foreach (Brick b in BoardData.hintData.Passives)
            {
                b.Hint(false, Direction.NONE);
            }
        }
    }

	private IEnumerator Co_ShowHint()
    {
        yield return new WaitForSeconds(UserInfo.Hint_Timer);
        // The hint may have been cleared while waiting.
        if (BoardData.hintData == null)
            yield break;
        Direction dir = Direction.NONE;

        // Columns are checked before rows; with Active at (2,3) and Target at (2,2), neither x
        // test holds, y is smaller, and the result is UP, since rows grow downward.
        if (BoardData.hintData.Target.x < BoardData.hintData.Active.X)
        {
            dir = Direction.LEFT;
        }
        else if (BoardData.hintData.Target.x > BoardData.hintData.Active.X)
        {
            dir = Direction.RIGHT;
        }
        else if (BoardData.hintData.Target.y < BoardData.hintData.Active.Y)
        {
            dir = Direction.UP;
        }
        else if (BoardData.hintData.Target.y > BoardData.hintData.Active.Y)
        {
            dir = Direction.DOWN;
        }
        
        BoardData.hintData.Active.Hint(true, dir);
        foreach (Brick b in BoardData.hintData.Passives)
        {
            b.Hint(true, Direction.NONE);
        }
        var script_temp = DB.Get_Character_sd_data(UserInfo.User_RepCharacter)["text"];
		var voice_temp = DB.Get_Character_sd_data(UserInfo.User_RepCharacter)["asset_voice_name"];
		// The index is drawn from the "text" list but used on the voice list, so both lists must
		// have the same length.
		var ran = UnityEngine.Random.Range(0, script_temp.Count);
		SoundManager.instance.Voice_Play(voice_temp[ran]);
    }

	//변경될 칼러 체크
	public void CheckColor()
	{
		for (int i = 0; i < X; i++)
        {
            for (int j = 0; j < Y; j++)
			{
				Brick b = BoardData.GetBlock(i, j);
				if (b.Data.Type != BlockType.NORMAL)
				{
					continue;
				}

				// Only NORMAL bricks are checked, and a brick is redrawn only when GetRandomColor
				// returns a different color.
				int color = BoardData.GetRandomColor(i, j, b.Data.Color);
				if ((int)b.Data.Color != color)
				{
					b.Data.Color = (BlockColor)color;
					b.RefreshSprite();
				}
			}
		}
	}

	/// <summary>
	/// Returns true as soon as any line, bomb or rainbow brick is found.
	/// </summary>
	public bool CheckSpecialBlock()
	{
		for (int i = 0; i < X; i++)
        {
            for (int j = 0; j < Y; j++)
			{
				Brick b = BoardData.GetBlock(i, j);
				switch(b.Data.Type)
				{
					case BlockType.LINE_HORIZONTAL:
					case BlockType.LINE_VERTICAL:
					case BlockType.BOMB:
					case BlockType.RAINBOW:
						return true;
				}
			}
		}
		return false;
	}

	//셔플된 색상으로 배치 후 힌트 없으면 다시 배치 변경될수 있으니 색상 변화 알려야함.
	public void Shuffle(bool refreshBlock = false)
	{
		Debug.Log("Shuffle");
		HideHint();
		// Recolors uncovered NORMAL bricks until a hint exists or X*Y passes have run, for example
		// at most 63 on a 7 by 9 board; when refreshBlock is false, only the data changes and
		// sprites keep the old colors.
		int tries = 0;
		while(true)
		{
			for (int i = 0; i < X; i++)
			{
				for (int j = 0; j < Y; j++)
				{
					Brick b = BoardData.GetBlock(i, j);
					if (b.Data.Type == BlockType.NORMAL && b.Data.CoverLevel <= 0)
					{
						b.StopChangeFace();
						b.Data.Color = (BlockColor)BoardData.GetRandomColor(i, j);	
						if (refreshBlock)
						{
							b.RefreshSprite();
						}
					}
				}
			}

			//힌트 없으면 계속
			if (CheckHint() || ++tries >= X * Y)
			{
				break;
			}
		}
	}

	public bool CheckClear()
	{
		// A stage that is not cleared but still has turns keeps playing, a cleared stage enters
		// BONUS, and an uncleared stage out of turns is offered an extra chance.
		bool bClear = BoardData.MissionManager.Mission_Clear_Check();
		if (!bClear && BoardData.Turn.Get_value() > 0)
		{
			return false;
		}
		if (bClear)
		{
			BoardData.State = BoardState.BONUS;
			StartCoroutine(Co_BonusStar());
			return true;
		}
		else
		{
			HideHint();
			PuzzleManager_CL.Instance.Excute_AddChance();
			return false;
		}
	}

	private IEnumerator Co_BonusStar()
	{
		// Takes a snapshot of the remaining turns; for example, 3 turns give three passes about
		// 0.1 seconds apart, then a 1 second pause before ScanBonus.
		int turn = BoardData.Turn.Get_value();

		while (turn > 0)
		{
			turn--;
			BoardData.MoveCountUp();
			BoardData.BonusTurn++;
			ComboScore.Bonus();

			// The star effect plays only when the selected stage is the highest one reached.
			if (UserInfo.Puzzle_Select_Stage == UserInfo.Puzzle_Max_Stage)
			{
				FXPlayer.Instance.Show(FXType.GET_STAR, new Vector3(2.65f, 5.2f, -1.0f), true);
				SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Bonus_Star);
			}
			SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Block_FillUp);

			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(1.0f);
		ScanBonus();
	}

	public void ClearPathCache()
	{
		pathFinder.ClearCache();
	}
	
	//모두 다 떨어졌을때 콜백
	private void AfterDrop(Brick b)
	{
		//드랍되어 좌표가 변경된 블럭 -> 좌표 등록
		InitBlock(b);

		//드랍 전부완료
		dropBlockCount--;
		// Only the last brick to land schedules the crush scan.
		if (dropBlockCount == 0)
		{
			crusher.WaitScanCrush(GlobalDelay.BeforeCrush);
		}
	}

	//특수 블럭 생성
	public void CreateSpecialBlock(BlockType type, BlockColor color, List<Brick> blocks)
	{
		Debug.Log("CreateSpecialBlock " + type);
		// The target is the brick with the highest BlockWorkStep; because the test is >=, the
		// later brick in the list wins a tie.
		int z = 0;
		Brick target = null;
		foreach (Brick b in blocks)
		{
			if (b.BlockWorkStep >= z)
			{
				z = b.BlockWorkStep;
				target = b;
			}
		}
		Vector2 tp = new Vector2(target.X, -target.Y);
		// All the listed bricks are hit toward the target's world position.
		HitBlock(blocks, tp);

		FXPlayer.Instance.Show(FXType.SPECIAL, tp);
		
		BrickData data = new BrickData();
		data.Type = type;
		data.Color = color;
		
		// An occupied target is converted in place; otherwise a new brick is created at that cell
		// with the current user action step.
		if (!target.Empty)
		{
			target.SetBlockData(data);
			target.RefreshSprite();		
		}
		else
		{
			Brick b = BoardData.CreateEmptyBlock();
			b.X = target.X;
			b.Y = target.Y;
			b.SetBlockData(data);
			b.RefreshSprite();
			b.transform.position = tp;
			b.ActionStep = BoardData.UserActionStep;
			b.Init();
			BoardData.AddBlock(b);
		}
	}

	public void HitBlock(List<Brick> list, Vector2 newPos)
	{
		crusher.HitBlock(list, newPos);
	}

	public void HitBlock(List<Brick> list)
	{
		crusher.HitBlock(list, false);
	}

	//해머 대상 블럭 선택
	public void SelectHammer(Brick block)
	{
		Debug.Log(BoardData.State);
		// Selection works only while the board is IDLE.
		if (BoardData.State != BoardState.IDLE)
		{
			return;
		}

		if (block.CanHit())
		{
			// Leaves hammer mode and records the block that Co_Hammer will strike.
			BoardController.Instance.Hammer = false;
			BoardData.HammerBlock = block;
			GameObject.Find("Canvas_PuzzleUI").GetComponent<PuzzleBoard_UI>().Item_Select(UserInfo.Item_Kind.InGame_BreakBlock);
        }
	}

	//해머 사용
	public void HitHammer()
	{
		if (BoardData.State != BoardState.IDLE)
		{
			return;
		}
		// BUSY blocks further input while the hammer plays.
		BoardData.State = BoardState.BUSY;
		
		HideHint();

		StartCoroutine(Co_Hammer());		
	}

	private IEnumerator Co_Hammer()
	{
		//일단 해머휘두르는 이펙트 먼저
		FXPlayer.Instance.Show(FXType.HAMMER, BoardData.HammerBlock.transform.position);
		// The hit lands 0.7 seconds after the swing effect starts.
		yield return new WaitForSeconds(0.7f);

		SoundManager.instance.Effect_Play(SoundManager.SE_Puzzle.Item_Attack);	
		crusher.HitBlock(BoardData.HammerBlock);
	}

	public void DamageNeighbors(Brick block)
	{
		for (int i = -1; i < 2; i++)
		{
			for (int j = -1; j < 2; j++)
			{
				// Skipping pairs where both offsets are nonzero drops the diagonals, leaving the
				// four side neighbors.
				if (i != 0 && j != 0)
				{
					continue;
				}
				Brick b = BoardData.GetBlock(block.X + i, block.Y + j);
				if (b == null)
				{
					continue;
				}
				//때린 블럭 자신은 제외
				if (b == block)
				{
					continue;
				}
				b.Damage();
			}
		}
	}

	//블럭 하나 조건글링
	public void ScanOneBlock(Brick block)
	{
		// Same reset as ScanCrush, followed by a flood fill from a single brick; its groups are
		// crushed with true, where ScanCrush passes false.
		groups.Clear(); //일단 그룹 초기화
		//그룹 값 초기화
		for (int i = 0; i < X; i++)
		{
			for (int j = 0; j < Y; j++)
			{
				Brick b = BoardData.GetBlock(i, j);
				b.Group = null;
			}
		}
		MatchOneBlock(block);
		foreach (MatchGroup g in groups)
		{
			g.Crush(true);
		}
	}
	/// <summary>
	/// Depth-first flood fill in the order up, right, down, left; MatchTwoBlocks assigns Group, and
	/// only ungrouped neighbors are followed, so each brick is entered at most once.
	/// </summary>
	private void MatchOneBlock(Brick block)
	{
		Debug.LogFormat("MatchOneBlock {0} / groups.Count : {1}", block, groups.Count);
		Brick u = BoardData.GetBlock(block.X, block.Y - 1);
		if (u != null && u.Group == null && MatchTwoBlocks(block, u))
		{
			MatchOneBlock(u);
		}
		Brick r = BoardData.GetBlock(block.X + 1, block.Y);
		if (r != null && r.Group == null && MatchTwoBlocks(block, r))
		{
			MatchOneBlock(r);
		}
		Brick d = BoardData.GetBlock(block.X, block.Y + 1);
		if (d != null && d.Group == null && MatchTwoBlocks(block, d))
		{
			MatchOneBlock(d);
		}
		Brick l = BoardData.GetBlock(block.X - 1, block.Y);
		if (l != null && l.Group == null && MatchTwoBlocks(block, l))
		{
			MatchOneBlock(l);
		}
	}

	//블럭 두 개만 비교
	private bool MatchTwoBlocks(Brick b1, Brick b2)
	{
		// Null, empty and colorless bricks never match.
		if (b1 == null || b2 == null)
		{
			return false;
		}

		if (b1.IsEmpty() || b2.IsEmpty())
		{
			return false;
		}

		if (BlockColor.NONE == b1.Data.Color || BlockColor.NONE == b2.Data.Color)
		{
			return false;
		}


		bool result = b1.Data.Color == b2.Data.Color;
		if (result)
		{
			MatchGroup g1 = b1.Group;
			MatchGroup g2 = b2.Group; //그룹 있음?
			if (g1 != null && g2 != null) //블럭 두개 각각 그룹을 가지고 있으면?
			{
				if (g1 == g2) //그룹이 같음!
				{
					// Bricks already in the same group report no match, which also stops further
					// merging.
					return false;
				}
				// Merging moves g2's bricks into g1 and drops g2 from the list.
				g1.AddGroup(g2);
				groups.Remove(g2);
			}
			else if (g1 != null)
			{
				g1.Add(b2);
			}
			else if (g2 != null)
			{
				g2.Add(b1);
			}
			else
			{
				MatchGroup newGroup = new MatchGroup();
				newGroup.Color = b1.Data.Color;
				newGroup.Add(b1);
				newGroup.Add(b2);
				groups.Add(newGroup);
			}
		}

		return result;
	}

	///블록관련 끝

	///Stage_Exit 불려야함.
	public void Game_StageExit(bool IsSucess, bool regame, int earn_star, RewardItem reward)
	{
		// A failed result does nothing here.
		if(IsSucess)
        {
			StartCoroutine(Delay_End(regame, earn_star, reward));
        }
	}

	private IEnumerator Delay_End(bool regame, int earn_star, RewardItem reward)
	{
		// Waits 0.5 seconds, blocks input, then checks the mission again to choose between the
		// clear and fail views.
		yield return new WaitForSeconds(0.5f);

		//유저 조작 방지
		BoardData.State = BoardState.BUSY;

		bool clear = BoardData.MissionManager.Mission_Clear_Check();
		if (clear)
		{
			Debug.Log("Delay_End regame : " + regame);

			if(regame == true) //재도전
			{
				// A replay shows the selected stage with zero stars.
				DataBox.Excute_ExternalEventCommand_UI<Puzzle_StageClear.View>(new Puzzle_StageClear.View(regame, UserInfo.Puzzle_Select_Stage, 0));
			}

			else if (reward.RewardType != RewardTypes.NONE)
			{
				//최초 몇개만 보상이 있다면 팝업 띄워
				Debug.Log("PuzzleManager.Game_StageExit() : reward ! : " + reward.RewardType.ToString());
				// The reward is added before the notice appears.
				UserInfo.Add_User_Item(reward);

				//생애 첫 보상 팝업 띄우기					
				StartCoroutine(ShowSplendidNotice(reward, earn_star, regame));
			}
			else
			{
				DataBox.Excute_ExternalEventCommand_UI<Puzzle_StageClear.View>(new Puzzle_StageClear.View(regame, UserInfo.Puzzle_Max_Stage, earn_star));
			}

            
		}
		else
		{
			DataBox.Excute_ExternalEventCommand_UI<Puzzle_StageFail.View>(new Puzzle_StageFail.View(UserInfo.Puzzle_Select_Stage, earn_star));
        }

		// The user state panel is lowered in every case.
		GameObject.Find("Canvas_PuzzleUI").GetComponentInChildren<UserState_UI>().UserStateDown();
	}

	private IEnumerator ShowSplendidNotice(RewardItem item, int earn_star, bool regame)
	{
		SmallFeature_Extensions.InstantiateFromResources(Const.Prefabs.SplendidNotice);

		// Waits one frame after instantiating the notice before its contents are sent.
		yield return null;
		
		DataBox.Excute_ExternalEventCommand_UI<SplendidNotice_UI.SetContents>
		(
			new SplendidNotice_UI.SetContents
			(
				new RewardItem(item.RewardType, item.ItemType, item.ItemCount)
				,true
				,earn_star, null, false
			)
		);
	}
}
