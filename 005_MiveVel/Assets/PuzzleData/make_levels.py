#!/usr/bin/env python3
"""
Writes the puzzle level data for stages 1-3: one Data_Level JSON per stage (the form JsonUtility
reads), stored as a BinaryFormatter-serialized string (what Bridge_PuzzleData reads through
_BinaryFormatter.File_Decrypt<string>), as the assets level_0001..level_0003 of the asset bundle
dp0000.unity3d (Const.PuzzleData_BundleName, DataManaging.Filename_Level) in the folder the
resource server stand-in serves as that bundle.

    python3 005_MiveVel/Assets/PuzzleData/make_levels.py

Board cells are listed row by row from the top (List_Block[y * column + x]). Cell codes:
  0-6  normal block of that colour    .  normal block, random colour   L/V  line (row/column) of colour 2
  I    ice over a random block (1 hit)   S  stone (Box, 2 hits)          T  random block on a tile to break (1 hit)
"""
import json
import os
import struct

ROOT = os.path.dirname(os.path.dirname(os.path.dirname(os.path.dirname(os.path.abspath(__file__)))))
BUNDLE = os.path.join(ROOT, "stubs", "GameServer", "www", "_any", "contents", "_any", "dp0000.unity3d")

# Puzzle_Data.Mission_Type bits = index in MissionData.Mission_Counts
BLOCKS_NORMAL_0, BLOCKS_NORMAL_1, BLOCKS_NORMAL_3 = 0, 1, 3
MISSION_ICE, MISSION_BOX, MISSION_TILE_BREAK = 8, 10, 12

# Tile_Puzzle.Tile_Kind, Block.Block_Kind, Common constants
TILE_NORMAL, TILE_DECREASE = 0, 1
KIND_NORMAL, KIND_ICE, KIND_BOX = 0, 2, 3
RANDOM_COLOR, NO_SPECIAL, LINE_ROW, LINE_COLUMN = 99, 99, 2, 3

STAGES = {
    # stage 1: fixed colours (the tutorial's swap (2,1)-(2,2) matches colour 0); collect 10 of colour 0
    1: dict(moves=20, colors=5, missions={BLOCKS_NORMAL_0: 10}, board=[
        "0123401",
        "2304123",
        "4020341",
        "1234012",
        "3402143",
        "0123412",
        "2202340",
    ]),
    # stage 2: break the ice and collect colour 1
    2: dict(moves=20, colors=5, missions={MISSION_ICE: 6, BLOCKS_NORMAL_1: 12}, board=[
        ".......",
        ".......",
        "..III..",
        "..III..",
        ".......",
        ".......",
        ".......",
    ]),
    # stage 3: break the stones and the tiles, collect colour 3
    3: dict(moves=25, colors=6, missions={MISSION_BOX: 4, MISSION_TILE_BREAK: 0, BLOCKS_NORMAL_3: 10}, board=[
        "........",
        ".S....S.",
        "........",
        "...LV...",
        "........",
        ".S....S.",
        "TTTTTTTT",
        "TTTTTTTT",
    ]),
}


def cell(code):
    block = dict(Tile_kind=TILE_NORMAL, Block_kind=KIND_NORMAL, Tile_hp=0, Block_hp=99,
                 Block_NormalType=RANDOM_COLOR, Block_SpecialType=NO_SPECIAL)
    if code.isdigit():
        block["Block_NormalType"] = int(code)
    elif code in "LV":
        block["Block_NormalType"] = 2
        block["Block_SpecialType"] = LINE_ROW if code == "L" else LINE_COLUMN
    elif code == "I":
        block.update(Block_kind=KIND_ICE, Block_hp=0)
    elif code == "S":
        block.update(Block_kind=KIND_BOX, Block_hp=1)
    elif code == "T":
        block.update(Tile_kind=TILE_DECREASE, Tile_hp=1)
    return block


def level(stage):
    counts = [0] * 14
    missions = 0
    for bit, count in stage["missions"].items():
        missions |= 1 << bit
        counts[bit] = count
    board = stage["board"]
    return dict(
        column=len(board[0]), row=len(board), Count_Chance=stage["moves"],
        mission_data=dict(Missions=missions, Mission_Counts=counts, Clear_Items_Position=[], ExistCountInMap=3),
        Enable_BlockNormalType=[i < stage["colors"] for i in range(7)],
        List_Block=[cell(c) for row in board for c in row],
    )


def binary_formatter_string(text):
    """A string as BinaryFormatter writes it: header, BinaryObjectString (id 1), MessageEnd."""
    data = text.encode("utf-8")
    length, n = b"", len(data)
    while True:
        byte, n = n & 0x7F, n >> 7
        length += bytes([byte | (0x80 if n else 0)])
        if not n:
            break
    return b"\x00" + struct.pack("<iiii", 1, -1, 1, 0) + b"\x06" + struct.pack("<i", 1) + length + data + b"\x0b"


os.makedirs(BUNDLE, exist_ok=True)
for number, stage in STAGES.items():
    text = json.dumps(level(stage), separators=(",", ":"))
    with open(os.path.join(BUNDLE, "level_%04d" % number), "wb") as f:
        f.write(binary_formatter_string(text))
    print("level_%04d" % number, len(text))
