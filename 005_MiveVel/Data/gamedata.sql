-- Game data of the client: the SQLite database at Assets/StreamingAssets/gamedata.db (and in the
-- contents bundle db.unity3d). Tables and columns are the ones that the client's own SQL and the
-- DB class read. Remake the database (see README):
--   rm -f 005_MiveVel/Assets/StreamingAssets/gamedata.db
--   sqlite3 005_MiveVel/Assets/StreamingAssets/gamedata.db < 005_MiveVel/Data/gamedata.sql
-- A "-" in a name column means "none"; lists (characters, positions...) are "/"-separated.
BEGIN;

-- Texts by uid (DB.Get_DBText). {0}/{1} are string.Format arguments.
CREATE TABLE Text (uid INTEGER PRIMARY KEY, text TEXT NOT NULL);
INSERT INTO Text VALUES
 (1, 'Yes'), (2, 'No'), (5, 'Stage '), (6, 'Something went wrong. The game will close.'),
 (10, 'stage clear'), (13, 'Watch an ad to get a Last Boom.'), (17, 'Coming soon'),
 (18, 'A new version is out. Please update the game.'), (19, 'The game data could not be read. The game will close.'),
 (20, 'Please try again later.'), (22, 'The network is unstable. Try again?'),
 (23, 'The download could not be restarted.'), (24, 'The download was cancelled. The game will close.'),
 (25, 'A file could not be saved. Try again?'), (26, 'The update list could not be read. Try again?'),
 (27, 'Your account was not found. Back to the title.'), (33, 'This sign-in is linked to another account.'),
 (37, 'This nickname cannot be used.'), (38, 'Server error. Please try again.'),
 (39, 'This nickname is already taken.'), (41, 'The server is under maintenance.'),
 (42, 'Please try again.'), (43, 'Please update the game to continue.'),
 (44, 'Purchase complete.'), (45, 'Buy this item?'), (46, 'Not enough stars.'),
 (47, '{0} - {1}'), (67, 'This coupon is not valid.'), (68, 'Sent to your mailbox.'),
 (69, 'Buy stars in the shop?'), (83, 'Phone'), (84, 'Email'), (85, 'Game Center'),
 (86, 'Google Play'), (87, 'Guest'), (88, 'Quit the game?'), (89, 'MAX'),
 (90, '{0:D2}:{1:D2}'), (91, 'You signed in on another device.'), (93, 'Main character'),
 (94, 'Make main character'), (98, 'You have no illustrations yet.'), (101, 'Start'),
 (104, 'Not enough data.'), (114, 'Server error ({0}). Back to the title.'),
 (125, 'Please try again. ({0})'), (126, 'This stage cannot be played now.'),
 (128, 'Leave the stage and go back to the lobby?'), (129, 'Play this stage again?'),
 (130, 'Open this story for {0} stars?'), (131, 'Puzzle error ({0}).'),
 (132, 'Opens with chapter {0}, story {1}'), (138, 'Not available yet.'),
 (142, 'Please agree to the terms.'), (144, 'Added to your inventory.'),
 (145, 'Collect the chapter reward!'), (149, 'Heart'), (156, 'Received'),
 (158, 'The purchase failed.'), (159, '{0} was added to your inventory.'),
 (162, 'You cannot hold more hearts.'), (163, 'Use {0} key(s) to open this story?'),
 (164, 'Keys: {0}'), (166, '{0} was sent to your mailbox.'),
 (167, 'Choose an item to use in this stage.'), (168, 'Line bomb: clears a whole line.'),
 (169, 'Area bomb: clears the blocks around it.'), (170, 'Rainbow: clears every block of one colour.'),
 (172, 'Painted by {0}'), (177, 'No ad is available now.'), (178, 'Your hearts are full.'),
 (180, 'The ad could not be shown.'), (182, 'A new SD character joined!'),
 (185, 'Your nickname was changed.'), (189, 'Stage {0} / {1}'),
 (193, 'Give up this stage?'), (195, 'Ads left today: {0}'),
 (196, 'You reached today''s limit.'), (199, 'Set as the background.'),
 (201, 'Hint after {0} seconds'), (215, 'Background cleared.'),
 (216, '{0}''s story'), (217, 'Get {0} to open this story.'),
 (219, 'You cannot hold more of this item.'), (220, 'You are signed out.'),
 (221, 'Unlimited hearts are active.'), (222, 'Sub story'),
 (223, 'The reward was sent to your mailbox.'), (224, 'Delete your account? This cannot be undone.'),
 (225, 'You have no permission to do this.'), (226, 'This account cannot be deleted now.'),
 (227, 'No account information.'), (228, 'Your account was deleted.'),
 (229, 'Your account is linked.'), (230, 'Your account is unlinked.'),
 (231, 'Skip the opening?'), (235, 'Unlimited hearts are active.'),
 (236, 'Watch an ad for an item ({0}/5)'), (237, 'You got {0}!'),
 (238, 'Line bomb'), (239, 'Area bomb'), (240, 'Rainbow'), (245, 'Clear the missions'),
 (246, 'Buy this character to open it.'), (251, '{0} day(s)'), (252, '{0} hour(s)'),
 (253, '{0} minute(s)'), (254, 'Expires in {0}'),
 (255, 'Deleting your account...'), (257, 'Ready'), (258, 'Not available'),
 (259, 'Clear chapter {0} first.'), (260, 'Packages are sold once per account.'),
 (263, 'Stars buy items and stories.'), (265, 'Use stars to continue?'),
 (267, 'The server is not available. Back to the title.'), (272, 'Shuffle the board?'),
 (273, 'A new sub story opened: {0}'), (275, 'The connection timed out. Try again?'),
 (276, 'A purchase is being restored. Please wait.'), (278, 'Hearts are full'),
 (279, 'Your hearts are full again. Come and play!'), (282, 'Continue'),
 (283, 'The offer wall is not available.'), (284, 'Permission was denied.'),
 (285, 'Please allow the permission in the settings.'), (287, 'You have a saved game.'),
 (288, 'Continue the saved game?'), (290, 'Agree to link your account?'),
 (291, 'Your account was restored. Back to the title.'), (293, 'Play stage {0}?');

-- Settings by id (DB.Get_DBSetting).
CREATE TABLE Setting (id TEXT PRIMARY KEY, value TEXT NOT NULL);
INSERT INTO Setting VALUES
 ('account_enable_GooglePlus', 'y'), ('account_enable_FaceBook', 'y'),
 ('account_enable_Syderex', 'n'), ('account_enable_Guest', 'y'),
 ('Max_MainStory_Chapter', '2'), ('max_stage', '3'), ('puzzle_clear_star_value', '5'),
 ('mail_page_items_count', '10'), ('mail_max_pages_count', '5'),
 ('store_aos_developer_page', 'http://127.0.0.1:18080/res/store/developer.html'),
 ('store_ios_developer_page', 'http://127.0.0.1:18080/res/store/developer.html'),
 ('store_aos_product_page', 'http://127.0.0.1:18080/res/store/product.html'),
 ('store_ios_product_page', 'http://127.0.0.1:18080/res/store/product.html'),
 ('contact_page', 'http://127.0.0.1:18080/res/contact.html'),
 ('contact_page_new', 'http://127.0.0.1:18080/res/contact.html?sv={0}&nick={1}&ver={2}&os={3}'),
 ('twitter_url', 'http://127.0.0.1:18080/res/twitter.html'),
 ('rating_url_android', 'http://127.0.0.1:18080/res/store/product.html'),
 ('rating_url_ios', 'http://127.0.0.1:18080/res/store/product.html'),
 ('puzzle_add_chance_star_start_count', '10'), ('puzzle_add_chance_star_count', '5'),
 ('puzzle_add_chance_star_max', '30'), ('change_nickname_cost', '10'),
 ('google_signin_client_id', 'none'), ('mission_denine_limit_count', '3'),
 ('nickname_limit_length', '12'), ('unity_ad_reward_heart_max', '3'),
 ('unity_ad_reward_consumable_item_max', '5'), ('unity_ad_reward_last_boom_max', '5'),
 ('coupon_enable', 'y'), ('tapjoy_offerwall', 'offerwall'),
 ('url_coupon', 'http://127.0.0.1:18080/res/coupon.html'),
 ('moregame_aos', 'http://127.0.0.1:18080/res/moregame.html'),
 ('moregame_ios', 'http://127.0.0.1:18080/res/moregame.html'),
 ('gameover_count_for_sale', '3');

-- Data versions (DB.Get_Version_int / Get_Version_string).
CREATE TABLE Version (id TEXT PRIMARY KEY, code INTEGER NOT NULL, version TEXT NOT NULL);
INSERT INTO Version VALUES ('Contents', 1, '1.0.0');

-- Nicknames refused (DBManager.GET_NicknameFilter): 'all' = whole name, else contained.
CREATE TABLE NameFilter (uid INTEGER PRIMARY KEY, nick_name TEXT NOT NULL, nick_search_type TEXT NOT NULL);
INSERT INTO NameFilter VALUES (1, 'admin', 'all'), (2, 'gm', 'all'), (3, 'badword', 'contain');

-- Tips on the loading screen; image_name "-" = no image (Resources Loading_tip/<name>).
CREATE TABLE loading_tip (uid INTEGER PRIMARY KEY, text TEXT NOT NULL, image_name TEXT NOT NULL);
INSERT INTO loading_tip VALUES
 (1, 'Match three blocks of one colour to clear them.', '-'),
 (2, 'Open stories with keys to meet new characters.', 'tip_story'),
 (3, 'Hearts come back one every 30 minutes.', '-');

CREATE TABLE db_tip (uid INTEGER PRIMARY KEY, text TEXT NOT NULL);
INSERT INTO db_tip VALUES (1, 'Loading the game data...'), (2, 'Almost there...');

-- Characters. price_type 1 = real money (shop_uid), 2 = stars; reward_sub_chapter_id = the
-- character's story chapter (> 2000). Its buy button shows when chapter unlock_chapter_id + 1 is open,
-- so unlock_story_id is the last story of unlock_chapter_id, with which that chapter opens.
CREATE TABLE Character_List (
 uid INTEGER PRIMARY KEY, name TEXT NOT NULL, species TEXT NOT NULL,
 icon_name_select TEXT NOT NULL, icon_name_deselect TEXT NOT NULL,
 sd_name TEXT NOT NULL, sd_bundlename TEXT NOT NULL, spine TEXT NOT NULL, idle_animation TEXT NOT NULL,
 information_voice TEXT NOT NULL, information_illust TEXT NOT NULL,
 unlock_chapter_id INTEGER NOT NULL, unlock_story_id INTEGER NOT NULL,
 price_type INTEGER NOT NULL, price INTEGER NOT NULL, price_display TEXT NOT NULL, shop_uid INTEGER NOT NULL,
 reward_sub_chapter_id INTEGER NOT NULL, reward_add_turn INTEGER NOT NULL, character_enable INTEGER NOT NULL);
INSERT INTO Character_List VALUES
 (1, 'Mina', 'Owl', 'char_1_on', 'char_1_off', 'sd_mina', 'sd_character.unity3d', 'mina', 'idle',
  'Mina greets you every day.', 'Mina keeps the library.', 0, 0, 0, 0, '-', 0, 0, 0, 1),
 (2, 'Toto', 'Fox', 'char_2_on', 'char_2_off', 'sd_toto', 'sd_character.unity3d', 'toto', 'idle',
  'Toto has a lot to say.', 'Toto runs the shop.', 1, 3, 2, 50, '50', 0, 2001, 1, 1),
 (3, 'Rue', 'Cat', 'char_3_on', 'char_3_off', 'sd_rue', 'sd_character.unity3d', 'rue', 'idle',
  'Rue speaks softly.', 'Rue paints the pictures.', 1, 3, 1, 0, '$0.99', 13, 2002, 2, 1);

-- Character voices and lines.
CREATE TABLE Character_Scripts (
 uid INTEGER PRIMARY KEY, character_uid INTEGER NOT NULL, title TEXT NOT NULL, text TEXT NOT NULL,
 asset_name TEXT NOT NULL, animation TEXT NOT NULL, unlock_chapter_id INTEGER NOT NULL, unlock_story_id INTEGER NOT NULL);
INSERT INTO Character_Scripts VALUES
 (1, 1, 'Hello', 'Hello! Ready for a puzzle?', 'mina_hello', 'talk', 0, 0),
 (2, 1, 'Cheer', 'You can do it!', 'mina_cheer', 'happy', 1, 2),
 (3, 2, 'Hey', 'Hey, need anything from the shop?', 'toto_hey', 'talk', 1, 3),
 (4, 2, 'Laugh', 'Ha! Nice move.', 'toto_laugh', 'happy', 2, 1),
 (5, 3, 'Hi', 'Hi... want to see a picture?', 'rue_hi', 'talk', 2, 1);

-- SD characters (album). free = owned by everyone.
CREATE TABLE SD_Character (
 uid INTEGER PRIMARY KEY, character_uid INTEGER NOT NULL, asset_name TEXT NOT NULL, assetbundle_name TEXT NOT NULL,
 sub_name TEXT NOT NULL, info TEXT NOT NULL, text TEXT NOT NULL, asset_voice_name TEXT NOT NULL,
 unlock_stage INTEGER NOT NULL, unlock_chapter_id INTEGER NOT NULL, unlock_story_id INTEGER NOT NULL, free INTEGER NOT NULL);
INSERT INTO SD_Character VALUES
 (1, 1, 'sd_mina', 'sd_character.unity3d', 'Librarian', 'Mina in her reading glasses.', 'Nice one!', 'mina_cheer', 0, 0, 0, 1),
 (2, 1, 'sd_mina_2', 'sd_character.unity3d', 'Night owl', 'Mina awake at night.', 'Still awake?', 'mina_hello', 0, 1, 2, 0),
 (3, 2, 'sd_toto', 'sd_character.unity3d', 'Shopkeeper', 'Toto behind the counter.', 'Great combo!', 'toto_laugh', 3, 0, 0, 0),
 (4, 3, 'sd_rue', 'sd_character.unity3d', 'Painter', 'Rue with her brush.', 'Pretty...', 'rue_hi', 0, 2, 1, 0);

-- Chapters: main <= 1000, sub 1001..2000, character stories > 2000. unlock_price = stars.
CREATE TABLE StorySet (
 chapter_id INTEGER PRIMARY KEY, title TEXT NOT NULL, unlock_chapter_id INTEGER NOT NULL,
 unlock_story_id INTEGER NOT NULL, unlock_price INTEGER NOT NULL);
INSERT INTO StorySet VALUES
 (1, 'The Quiet Library', 0, 0, 0),
 (2, 'Lights in the Window', 1, 3, 0),
 (1001, 'The Lost Book', 1, 2, 30),
 (2001, 'Toto''s Story', 0, 0, 0),
 (2002, 'Rue''s Story', 0, 0, 0);

-- Stories: cost = keys, delay_interval = wait before the next one (TimeSpan),
-- contents_type story/illust, dialogue start (group, key), illust reward uid (0 = none).
CREATE TABLE Story_Main (
 chapter_id INTEGER NOT NULL, story_id INTEGER NOT NULL, subtitle TEXT NOT NULL, cost INTEGER NOT NULL,
 delay_interval TEXT NOT NULL, contents_type TEXT NOT NULL, dialogue_group INTEGER NOT NULL,
 dialogue_key INTEGER NOT NULL, illust INTEGER NOT NULL, PRIMARY KEY (chapter_id, story_id));
INSERT INTO Story_Main VALUES
 (1, 1, 'A New Keeper', 1, '00:00:00', 'story', 101, 1, 0),
 (1, 2, 'Dust and Pages', 1, '00:00:00', 'story', 102, 1, 0),
 (1, 3, 'The Painted Door', 1, '00:00:00', 'illust', 103, 1, 1),
 (2, 1, 'Night Visitors', 1, '00:00:00', 'story', 201, 1, 0),
 (2, 2, 'Morning Light', 1, '00:00:00', 'illust', 202, 1, 2);
CREATE TABLE Story_Sub (
 chapter_id INTEGER NOT NULL, story_id INTEGER NOT NULL, subtitle TEXT NOT NULL, cost INTEGER NOT NULL,
 delay_interval TEXT NOT NULL, contents_type TEXT NOT NULL, dialogue_group INTEGER NOT NULL,
 dialogue_key INTEGER NOT NULL, illust INTEGER NOT NULL, PRIMARY KEY (chapter_id, story_id));
INSERT INTO Story_Sub VALUES
 (1001, 1, 'A Missing Shelf', 1, '00:01:00', 'story', 1101, 1, 0),
 (1001, 2, 'Found It', 1, '00:01:00', 'illust', 1102, 1, 3),
 (2001, 1, 'Toto Opens Shop', 1, '00:01:00', 'story', 2101, 1, 0),
 (2002, 1, 'Rue''s Canvas', 1, '00:01:00', 'story', 2201, 1, 0);

-- Dialogue lines of a block (dialogue_group, dialogue_key), in uid order. type COMMENT/QUESTION/
-- OPTION; goto "group,key" (OPTION: where the choice leads; last line: next block) or "-".
-- positions: "XtoY" per character (0..4). bgfx NONE/FADEIN/FADEOUT/FADEINOUT. vfx "sepia" or "-".
CREATE TABLE Story_Dialogue (
 uid INTEGER PRIMARY KEY, dialogue_group INTEGER NOT NULL, dialogue_key INTEGER NOT NULL, type TEXT NOT NULL,
 name TEXT NOT NULL, text TEXT NOT NULL, characters TEXT NOT NULL, highlights TEXT NOT NULL,
 positions TEXT NOT NULL, fxs TEXT NOT NULL, voice TEXT NOT NULL, sound TEXT NOT NULL,
 background TEXT NOT NULL, bgm TEXT NOT NULL, vfx TEXT NOT NULL, bgfx TEXT NOT NULL, goto TEXT NOT NULL);
INSERT INTO Story_Dialogue VALUES
 (1, 101, 1, 'COMMENT', '-', 'The library was quiet that morning.', '-', '-', '-', '-', '-', '-', '-', '-', '-', 'FADEIN', '-'),
 (2, 101, 1, 'COMMENT', 'Mina', 'Oh! You must be the new keeper.', 'sd_mina', 'sd_mina', '2to2', '-', '-', '-', '-', '-', '-', 'NONE', '-'),
 (3, 101, 1, 'QUESTION', 'Mina', 'Shall I show you around?', 'sd_mina', 'sd_mina', '2to2', '-', '-', '-', '-', '-', '-', 'NONE', '-'),
 (4, 101, 1, 'OPTION', '-', 'Yes, please.', '-', '-', '-', '-', '-', '-', '-', '-', '-', 'NONE', '101,2'),
 (5, 101, 1, 'OPTION', '-', 'I will look by myself.', '-', '-', '-', '-', '-', '-', '-', '-', '-', 'NONE', '101,3'),
 (6, 101, 2, 'COMMENT', 'Mina', 'Follow me, then!', 'sd_mina', 'sd_mina', '2to1', 'jump', '-', '-', '-', '-', '-', 'FADEOUT', '-'),
 (7, 101, 3, 'COMMENT', 'Mina', 'Call me if you get lost.', 'sd_mina', 'sd_mina', '2to3', '-', '-', '-', '-', '-', '-', 'FADEOUT', '-'),
 (8, 102, 1, 'COMMENT', 'Mina', 'So much dust on these pages...', 'sd_mina', 'sd_mina', '2to2', '-', '-', '-', '-', '-', '-', 'FADEIN', '-'),
 (9, 102, 1, 'COMMENT', 'Toto', 'Need a duster? Only ten stars!', 'sd_mina/sd_toto', 'sd_toto', '1to1/4to3', '-/shake', '-', '-', '-', '-', '-', 'FADEOUT', '-'),
 (10, 103, 1, 'COMMENT', '-', 'Behind the shelf there was a painted door.', '-', '-', '-', '-', '-', '-', '-', '-', 'sepia', 'FADEINOUT', '-'),
 (11, 201, 1, 'COMMENT', 'Rue', 'I saw lights in the window last night.', 'sd_rue', 'sd_rue', '2to2', '-', '-', '-', '-', '-', '-', 'FADEIN', '201,2'),
 (12, 201, 2, 'COMMENT', 'Mina', 'Then we will keep watch tonight.', 'sd_mina/sd_rue', 'sd_mina', '1to1/3to3', '-/-', '-', '-', '-', '-', '-', 'FADEOUT', '-'),
 (13, 202, 1, 'COMMENT', '-', 'Morning came, and the lights were gone.', '-', '-', '-', '-', '-', '-', '-', '-', '-', 'FADEINOUT', '-'),
 (14, 1101, 1, 'COMMENT', 'Mina', 'A whole shelf is missing!', 'sd_mina', 'sd_mina', '2to2', 'shake', '-', '-', '-', '-', '-', 'FADEINOUT', '-'),
 (15, 1102, 1, 'COMMENT', 'Mina', 'Here it is, under the stairs.', 'sd_mina', 'sd_mina', '2to2', '-', '-', '-', '-', '-', '-', 'FADEINOUT', '-'),
 (16, 2101, 1, 'COMMENT', 'Toto', 'Welcome to my shop, keeper!', 'sd_toto', 'sd_toto', '2to2', '-', '-', '-', '-', '-', '-', 'FADEINOUT', '-'),
 (17, 2201, 1, 'COMMENT', 'Rue', 'This canvas is for you.', 'sd_rue', 'sd_rue', '2to2', '-', '-', '-', '-', '-', '-', 'FADEINOUT', '-');

-- Illustrations; file_path is relative to the resource server URL.
CREATE TABLE Illust_List (uid INTEGER PRIMARY KEY, file_path TEXT NOT NULL, painting_name TEXT NOT NULL, painter_name TEXT NOT NULL);
INSERT INTO Illust_List VALUES
 (1, 'Illust/illust_1.png', 'The Painted Door', 'Rue'),
 (2, 'Illust/illust_2.png', 'Morning Light', 'Rue'),
 (3, 'Illust/illust_3.png', 'Under the Stairs', 'Mina');

-- Shop. category = Const.ShopType (1 heart, 2 item, 3 star, 4 package, 6 sale package; 7 = sale
-- items after a lost stage); price_type = Const.PriceType (1 real money, 2 stars).
CREATE TABLE Shop (
 uid INTEGER PRIMARY KEY, category INTEGER NOT NULL, name TEXT NOT NULL, info TEXT NOT NULL,
 file_name TEXT NOT NULL, rep_file_name TEXT NOT NULL, price INTEGER NOT NULL, price_display TEXT NOT NULL,
 count INTEGER NOT NULL, price_type INTEGER NOT NULL, sorting_value INTEGER NOT NULL, reward_item TEXT NOT NULL, sale INTEGER NOT NULL);
INSERT INTO Shop VALUES
 (1, 1, 'Heart x1', 'One heart.', 'shop_heart_1', 'icon_heart', 10, '10', 1, 2, 1, 'heart(1)', 0),
 (2, 1, 'Heart x5', 'Five hearts.', 'shop_heart_5', 'icon_heart', 45, '45', 5, 2, 2, 'heart(5)', 1),
 (3, 2, 'Line bomb x3', 'Three line bombs.', 'shop_item_1', 'icon_item_1', 20, '20', 3, 2, 1, 'consumableitem(1,3)', 0),
 (4, 2, 'Area bomb x3', 'Three area bombs.', 'shop_item_2', 'icon_item_2', 25, '25', 3, 2, 2, 'consumableitem(2,3)', 0),
 (5, 2, 'Rainbow x3', 'Three rainbows.', 'shop_item_3', 'icon_item_3', 30, '30', 3, 2, 3, 'consumableitem(3,3)', 0),
 (11, 3, 'Stars x100', '100 stars.', 'shop_star_100', 'icon_star', 99, '$0.99', 100, 1, 1, 'star(100)', 0),
 (12, 3, 'Stars x550', '550 stars.', 'shop_star_550', 'icon_star', 499, '$4.99', 550, 1, 2, 'star(550)', 1),
 (13, 5, 'Rue', 'Rue joins you.', 'shop_char_3', 'icon_char_3', 99, '$0.99', 1, 1, 1, 'main_character(3)', 0),
 (14, 4, 'Starter pack', 'Stars, hearts and items, once per account.', 'shop_pack_1', 'icon_pack', 199, '$1.99', 1, 1, 1, 'star(200),heart(5),consumableitem(1,2)', 1),
 (21, 6, 'Welcome sale', 'Half price, for one hour.', 'sale_welcome', 'icon_pack', 99, '$0.99', 1, 1, 1, 'star(300),consumableitem(3,3)', 1),
 (31, 7, 'Line bomb x1', 'Sale item.', 'sale_item_1', 'icon_item_1', 5, '5', 1, 2, 1, 'consumableitem(1,1)', 1),
 (32, 7, 'Area bomb x1', 'Sale item.', 'sale_item_2', 'icon_item_2', 6, '6', 1, 2, 2, 'consumableitem(2,1)', 1),
 (33, 7, 'Rainbow x1', 'Sale item.', 'sale_item_3', 'icon_item_3', 7, '7', 1, 2, 3, 'consumableitem(3,1)', 1);

-- In-app products (store ids) for the real-money shop items.
CREATE TABLE Shop_InAppProducts (uid INTEGER PRIMARY KEY, shop_product_uid INTEGER NOT NULL, iap_id TEXT NOT NULL, product_type TEXT NOT NULL);
INSERT INTO Shop_InAppProducts VALUES
 (1, 11, 'mivevel.star.100', 'NORMAL_PRODUCT'), (2, 12, 'mivevel.star.550', 'NORMAL_PRODUCT'),
 (3, 13, 'mivevel.char.3', 'NORMAL_PRODUCT'), (4, 14, 'mivevel.pack.starter', 'RECORD_PRODUCT'),
 (5, 21, 'mivevel.sale.welcome', 'NORMAL_PRODUCT');

-- Time-limited sale offered when a stage is first cleared; time_interval is a TimeSpan, type
-- names the sale's icons (icon_timepackage_<type>).
CREATE TABLE Shop_TimeLimit (uid INTEGER PRIMARY KEY, shop_uid INTEGER NOT NULL, stage INTEGER NOT NULL, time_interval TEXT NOT NULL, type TEXT NOT NULL);
INSERT INTO Shop_TimeLimit VALUES (1, 21, 2, '01:00:00', 'welcome');

-- Names and icons of rewards (DB.Get_ItemName / Get_ItemIconName): reward_type =
-- Petito_Enum.RewardTypes, item_type 0 = any.
CREATE TABLE Item_Info (reward_type INTEGER NOT NULL, item_type INTEGER NOT NULL, name TEXT NOT NULL, icon_name TEXT NOT NULL, PRIMARY KEY (reward_type, item_type));
INSERT INTO Item_Info VALUES
 (3, 0, 'Heart', 'icon_heart'), (4, 0, 'Star', 'icon_star'), (6, 0, 'Key', 'icon_key'),
 (5, 1, 'Line bomb', 'icon_item_1'), (5, 2, 'Area bomb', 'icon_item_2'), (5, 3, 'Rainbow', 'icon_item_3'),
 (5, 4, 'Hammer', 'icon_item_4'), (5, 5, 'Shuffle', 'icon_item_5'),
 (9, 0, 'Character', 'icon_char'), (10, 0, 'Unlimited hearts', 'icon_heart_unlimited');

-- Item given on a stage's first clear (consumable item type; none = no row).
CREATE TABLE Stage_Reward (stage INTEGER PRIMARY KEY, item_id INTEGER NOT NULL);
INSERT INTO Stage_Reward VALUES (1, 1), (2, 2), (3, 3);

-- Quests: one group per chapter, items by type (Const.QuestType: 0 puzzle clear, 1 story open,
-- 2 item use, 3 SD album, 4 game over); complete_value: a count, or "chapter,story" for 1.
CREATE TABLE Quest_Group (chapter_id INTEGER PRIMARY KEY, title TEXT NOT NULL, descript TEXT NOT NULL, game_service_id TEXT NOT NULL, reward_item TEXT NOT NULL);
INSERT INTO Quest_Group VALUES
 (1, 'Chapter 1 missions', 'Finish every mission of chapter 1.', 'achievement_chapter_1', 'star(50)'),
 (2, 'Chapter 2 missions', 'Finish every mission of chapter 2.', 'achievement_chapter_2', 'star(100)');
CREATE TABLE Quest_Item (uid INTEGER PRIMARY KEY, chapter_id INTEGER NOT NULL, type INTEGER NOT NULL, descript TEXT NOT NULL, complete_value TEXT NOT NULL, reward_item TEXT NOT NULL);
INSERT INTO Quest_Item VALUES
 (1, 1, 0, 'Clear 2 stages.', '2', 'heart(1)'),
 (2, 1, 1, 'Open chapter 1, story 2.', '1,2', 'consumableitem(1,1)'),
 (3, 1, 2, 'Use 3 items.', '3', 'star(10)'),
 (4, 2, 3, 'Collect 2 SD characters.', '2', 'consumableitem(3,1)'),
 (5, 2, 4, 'Fail a stage 3 times.', '3', 'heart(2)');

-- Help pages: one title per help_key, its items in uid order.
CREATE TABLE Help (uid INTEGER PRIMARY KEY, help_key INTEGER NOT NULL, title TEXT NOT NULL, item TEXT NOT NULL);
INSERT INTO Help VALUES
 (1, 1, 'How to play', 'Swap two blocks to line up three or more of one colour.'),
 (2, 1, 'How to play', 'Clear the stage missions before you run out of moves.'),
 (3, 2, 'Hearts', 'Each stage costs one heart. Hearts come back over time.'),
 (4, 3, 'Stories', 'Open stories with keys. Keys come from cleared stages.');

-- Tutorial lines: (scene, uid) is one script, saveid the tutorial step that starts it.
CREATE TABLE Tutorial_Script (
 line INTEGER PRIMARY KEY, saveid INTEGER NOT NULL, scene TEXT NOT NULL, uid INTEGER NOT NULL,
 speaker TEXT NOT NULL, name TEXT NOT NULL, text TEXT NOT NULL, voice TEXT NOT NULL);
INSERT INTO Tutorial_Script VALUES
 (1, 1, 'Lobby', 1, 'mina', 'Mina', 'Welcome! Let us play your first puzzle.', '-'),
 (2, 1, 'Lobby', 2, 'mina', 'Mina', 'Press Start to begin the stage.', '-'),
 (3, 2, 'Puzzle', 0, 'mina', 'Mina', 'Swap two blocks to match three.', '-'),
 (4, 2, 'Puzzle', 1, 'mina', 'Mina', 'Clear the mission to win!', '-'),
 (5, 3, 'Lobby', 3, 'mina', 'Mina', 'Well done! Stories open in the library.', '-'),
 (6, 4, 'Library', 1, 'mina', 'Mina', 'This is the library. Pick a story.', '-'),
 (7, 4, 'Library', 2, 'mina', 'Mina', 'Use a key to open it.', '-'),
 (8, 5, 'Mand', 1, 'mina', 'Mina', 'Here you meet the characters.', '-'),
 (9, 6, 'Sd', 1, 'mina', 'Mina', 'Your SD characters live in this album.', '-'),
 (10, 7, 'Quest', 1, 'mina', 'Mina', 'Finish missions to earn rewards.', '-');

-- Opening: lines by group (1, 2, ...), in uid order. Group 1 (the clip's OnPlay) is a cue without text; each OnBreak reads the next group.
CREATE TABLE Opening_Script (uid INTEGER PRIMARY KEY, group_id INTEGER NOT NULL, name TEXT NOT NULL, text TEXT NOT NULL, voice TEXT NOT NULL, sound TEXT NOT NULL, bgm TEXT NOT NULL);
INSERT INTO Opening_Script VALUES
 (1, 1, '-', '-', '-', '-', '-'),
 (2, 2, '', 'Long ago, a library stood at the edge of town.', '-', '-', '-'),
 (3, 2, 'Mina', 'Its books were full of puzzles.', '-', '-', '-'),
 (4, 3, 'Mina', 'And now you are its keeper.', '-', '-', '-');

-- Staff roll: data_type 1 = image (asset in staff_roll.unity3d), else a line of text.
CREATE TABLE staff_roll (uid INTEGER PRIMARY KEY, data_type INTEGER NOT NULL, value TEXT NOT NULL);
INSERT INTO staff_roll VALUES (1, 1, 'staff_logo'), (2, 0, 'Planning'), (3, 0, 'Programming'), (4, 0, 'Art'), (5, 0, 'Thank you for playing!');

COMMIT;
