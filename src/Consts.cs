/*
 * Holds the game's fixed lookup data and the localized text built from it, all as static members
 * so callers need no instance. Every text getter returns its Japanese constant when
 * Application.systemLanguage is Japanese and its English constant for any other language. Figure
 * data is spread over four dictionaries: StageFigureType turns a stage number into a figure, and
 * FigureName, FigurePrefabName and FigureFellDown turn that figure into display text or a prefab
 * name. Ball prefab paths and physic material paths both come from the single BallPrefabNames
 * table, so a ball's prefab and its material must share one name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 定数の集まり
/// </summary>
public class Consts : SingletonMonoBehaviour<Consts> {

	// ボールのタイプ
	public enum BallTypes {
		/// <summary>
		/// Each member needs an entry in BallPrefabNames, because BallPrefabPath and
		/// BallPhysicMaterialPath index that table directly and throw KeyNotFoundException for a
		/// member without one.
		/// </summary>
		Middle,
		Large,
		Heavy,
		Polyhedron,
		Explosive,
	};

	// ボールのプレハブ名
	public static readonly Dictionary<BallTypes, string> BallPrefabNames = new Dictionary<BallTypes, string> {
		{ BallTypes.Middle,			"BallMiddle" },
		{ BallTypes.Large,			"BallLarge" },
		{ BallTypes.Heavy,			"BallHeavy" },
		{ BallTypes.Polyhedron,		"BallPolyhedron" },
		{ BallTypes.Explosive,		"BallExplosive" },

	};

	// ギフトボックス名
	private const string GiftBoxJP = "ギフトボックス";
	private const string GiftBoxEn = "GiftBox";

	/// <summary>
	/// Any system language other than Japanese, including an unknown one, gets the English name.
	/// </summary>
	public static string GiftBoxName () {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return GiftBoxJP;
		}
		return GiftBoxEn;
	}

	// フィギュアセット
	public enum FigureTypes {
		/// <summary>
		/// Members count up from 0, so Figure1 is 0 and Figure40 is 39, which makes MaxFigure after
		/// them equal 40, the number of figures.
		/// </summary>
		Figure1,
		Figure2,
		Figure3,
		Figure4,
		Figure5,
		Figure6,
		Figure7,
		Figure8,
		Figure9,
		Figure10,
		Figure11,
		Figure12,
		Figure13,
		Figure14,
		Figure15,
		Figure16,
		Figure17,
		Figure18,
		Figure19,
		Figure20,
		Figure21,
		Figure22,
		Figure23,
		Figure24,
		Figure25,
		Figure26,
		Figure27,
		Figure28,
		Figure29,
		Figure30,
		Figure31,
		Figure32,
		Figure33,
		Figure34,
		Figure35,
		Figure36,
		Figure37,
		Figure38,
		Figure39,
		Figure40,

		/// <summary>
		/// This member is only a count and has no entry in any figure dictionary, so passing it to
		/// FigureName or FigurePrefabName throws KeyNotFoundException. New figures belong above it
		/// and need entries in all four dictionaries.
		/// </summary>
		MaxFigure		// 種類数
	};

	// レイヤー定義
	public enum Layer {
		/// <summary>
		/// The values are explicit, so a cast to int gives 0, 8, 9 or 10 rather than the member's
		/// position in the list.
		/// </summary>
		Default				= 0,	// デフォルト
		Ball				= 8,	// ボール
		Explode				= 9,	// 爆破判定
		FrontObj			= 10,	// ステージ上で上書きして表示されるもの
	}

	/// <summary>
	/// Keyed by every member except MaxFigure. FigureNamesEn and FigurePrefabNames cover the same
	/// 40 members, and StageFigureTypes covers the numbers 1 to 40. A figure missing from any one
	/// of these makes its getter throw.
	/// </summary>
	private static readonly Dictionary<Consts.FigureTypes, string> FigureNamesJP 	= new Dictionary<FigureTypes, string> {
		{ FigureTypes.Figure1,		"テレビゲーム" },
		{ FigureTypes.Figure2,		"ゲームカセット" },
		{ FigureTypes.Figure3,		"ラジカセ" },
		{ FigureTypes.Figure4,		"カセットテープ" },
		{ FigureTypes.Figure5,		"古いテレビ" },
		{ FigureTypes.Figure6,		"テーブルゲーム" },
		{ FigureTypes.Figure7,		"サイコロ" },
		{ FigureTypes.Figure8,		"消しゴム" },
		{ FigureTypes.Figure9,		"えんぴつ" },
		{ FigureTypes.Figure10,		"サングラス" },
		{ FigureTypes.Figure11,		"りんご" },
		{ FigureTypes.Figure12,		"バナナ" },
		{ FigureTypes.Figure13,		"すいか" },
		{ FigureTypes.Figure14,		"いちご" },
		{ FigureTypes.Figure15,		"キウイフルーツ" },
		{ FigureTypes.Figure16,		"目玉焼き" },
		{ FigureTypes.Figure17,		"食パン" },
		{ FigureTypes.Figure18,		"フライドポテト" },
		{ FigureTypes.Figure19,		"ハンバーガー" },
		{ FigureTypes.Figure20,		"スマホ" },
		{ FigureTypes.Figure21,		"ブリキのロボ" },
		{ FigureTypes.Figure22,		"マグロすし" },
		{ FigureTypes.Figure23,		"サーモンすし" },
		{ FigureTypes.Figure24,		"たまごすし" },
		{ FigureTypes.Figure25,		"えびすし" },
		{ FigureTypes.Figure26,		"トロすし" },
		{ FigureTypes.Figure27,		"いくらすし" },
		{ FigureTypes.Figure28,		"うにすし" },
		{ FigureTypes.Figure29,		"ねぎとろすし" },
		{ FigureTypes.Figure30,		"てっかまき" },
		{ FigureTypes.Figure31,		"かっぱまき" },
		{ FigureTypes.Figure32,		"かんぴょうまき" },
		{ FigureTypes.Figure33,		"ブタ" },
		{ FigureTypes.Figure34,		"キリン" },
		{ FigureTypes.Figure35,		"ゾウ" },
		{ FigureTypes.Figure36,		"スライム" },
		{ FigureTypes.Figure37,		"コモリー" },
		{ FigureTypes.Figure38,		"伝説の盾" },
		{ FigureTypes.Figure39,		"伝説の剣" },
		{ FigureTypes.Figure40,		"勇者" },
	};
	private static readonly Dictionary<Consts.FigureTypes, string> FigureNamesEn 	= new Dictionary<FigureTypes, string> {
		{ FigureTypes.Figure1,		"TVGame" },
		{ FigureTypes.Figure2,		"GameSoft" },
		{ FigureTypes.Figure3,		"BoomBox" },
		{ FigureTypes.Figure4,		"CassetteTape" },
		{ FigureTypes.Figure5,		"OldTV" },
		{ FigureTypes.Figure6,		"TableGame" },
		{ FigureTypes.Figure7,		"Dice" },
		{ FigureTypes.Figure8,		"Eraser" },
		{ FigureTypes.Figure9,		"Pencil" },
		{ FigureTypes.Figure10,		"SunGlasses" },
		{ FigureTypes.Figure11,		"Apple" },
		{ FigureTypes.Figure12,		"Banana" },
		{ FigureTypes.Figure13,		"Watermelon" },
		{ FigureTypes.Figure14,		"Strawberry" },
		{ FigureTypes.Figure15,		"KiwiFruit" },
		{ FigureTypes.Figure16,		"FriedEgg" },
		{ FigureTypes.Figure17,		"PlainBread" },
		{ FigureTypes.Figure18,		"FrenchFries" },
		{ FigureTypes.Figure19,		"Hamburger" },
		{ FigureTypes.Figure20,		"SmartPhone" },
		{ FigureTypes.Figure21,		"TinRobot" },
		{ FigureTypes.Figure22,		"TunaSushi" },
		{ FigureTypes.Figure23,		"SalmonSushi" },
		{ FigureTypes.Figure24,		"EggSushi" },
		{ FigureTypes.Figure25,		"ShrimpSushi" },
		{ FigureTypes.Figure26,		"ToroSushi" },
		{ FigureTypes.Figure27,		"IkuraSushi" },
		{ FigureTypes.Figure28,		"SeaUrchinSushi" },
		{ FigureTypes.Figure29,		"NegitoroSushi" },
		{ FigureTypes.Figure30,		"TunaRoll" },
		{ FigureTypes.Figure31,		"CucumberRoll" },
		{ FigureTypes.Figure32,		"GourdRoll" },
		{ FigureTypes.Figure33,		"Pig" },
		{ FigureTypes.Figure34,		"Giraffe" },
		{ FigureTypes.Figure35,		"Elephant" },
		{ FigureTypes.Figure36,		"Slime" },
		{ FigureTypes.Figure37,		"Bat" },
		{ FigureTypes.Figure38,		"ShieldOfLegend" },
		{ FigureTypes.Figure39,		"SwordOfLegend" },
		{ FigureTypes.Figure40,		"BraveHero" },
	};
	private static readonly Dictionary<Consts.FigureTypes, string> FigurePrefabNames 	= new Dictionary<FigureTypes, string> {
		{ FigureTypes.Figure1,		"figure_01" },
		{ FigureTypes.Figure2,		"figure_02" },
		{ FigureTypes.Figure3,		"figure_03" },
		{ FigureTypes.Figure4,		"figure_04" },
		{ FigureTypes.Figure5,		"figure_05" },
		{ FigureTypes.Figure6,		"figure_06" },
		{ FigureTypes.Figure7,		"figure_07" },
		{ FigureTypes.Figure8,		"figure_08" },
		{ FigureTypes.Figure9,		"figure_09" },
		{ FigureTypes.Figure10,		"figure_10" },
		{ FigureTypes.Figure11,		"figure_11" },
		{ FigureTypes.Figure12,		"figure_12" },
		{ FigureTypes.Figure13,		"figure_13" },
		{ FigureTypes.Figure14,		"figure_14" },
		{ FigureTypes.Figure15,		"figure_15" },
		{ FigureTypes.Figure16,		"figure_16" },
		{ FigureTypes.Figure17,		"figure_17" },
		{ FigureTypes.Figure18,		"figure_18" },
		{ FigureTypes.Figure19,		"figure_19" },
		{ FigureTypes.Figure20,		"figure_20" },
		{ FigureTypes.Figure21,		"figure_21" },
		{ FigureTypes.Figure22,		"figure_22" },
		{ FigureTypes.Figure23,		"figure_23" },
		{ FigureTypes.Figure24,		"figure_24" },
		{ FigureTypes.Figure25,		"figure_25" },
		{ FigureTypes.Figure26,		"figure_26" },
		{ FigureTypes.Figure27,		"figure_27" },
		{ FigureTypes.Figure28,		"figure_28" },
		{ FigureTypes.Figure29,		"figure_29" },
		{ FigureTypes.Figure30,		"figure_30" },
		{ FigureTypes.Figure31,		"figure_31" },
		{ FigureTypes.Figure32,		"figure_32" },
		{ FigureTypes.Figure33,		"figure_33" },
		{ FigureTypes.Figure34,		"figure_34" },
		{ FigureTypes.Figure35,		"figure_35" },
		{ FigureTypes.Figure36,		"figure_36" },
		{ FigureTypes.Figure37,		"figure_37" },
		{ FigureTypes.Figure38,		"figure_38" },
		{ FigureTypes.Figure39,		"figure_39" },
		{ FigureTypes.Figure40,		"figure_40" },
	};

	/// <summary>
	/// Key n maps to Figure n for n from 1 to 40. It is read only through StageFigureType, which
	/// adds one to its argument first.
	/// </summary>
	private static readonly Dictionary<int, Consts.FigureTypes> StageFigureTypes 		= new Dictionary<int, FigureTypes> {
		{ 1,	FigureTypes.Figure1 },
		{ 2,	FigureTypes.Figure2 },
		{ 3,	FigureTypes.Figure3 },
		{ 4,	FigureTypes.Figure4 },
		{ 5,	FigureTypes.Figure5 },
		{ 6,	FigureTypes.Figure6 },
		{ 7,	FigureTypes.Figure7 },
		{ 8,	FigureTypes.Figure8 },
		{ 9,	FigureTypes.Figure9 },
		{ 10,	FigureTypes.Figure10 },
		{ 11,	FigureTypes.Figure11 },
		{ 12,	FigureTypes.Figure12 },
		{ 13,	FigureTypes.Figure13 },
		{ 14,	FigureTypes.Figure14 },
		{ 15,	FigureTypes.Figure15 },
		{ 16,	FigureTypes.Figure16 },
		{ 17,	FigureTypes.Figure17 },
		{ 18,	FigureTypes.Figure18 },
		{ 19,	FigureTypes.Figure19 },
		{ 20,	FigureTypes.Figure20 },
		{ 21,	FigureTypes.Figure21 },
		{ 22,	FigureTypes.Figure22 },
		{ 23,	FigureTypes.Figure23 },
		{ 24,	FigureTypes.Figure24 },
		{ 25,	FigureTypes.Figure25 },
		{ 26,	FigureTypes.Figure26 },
		{ 27,	FigureTypes.Figure27 },
		{ 28,	FigureTypes.Figure28 },
		{ 29,	FigureTypes.Figure29 },
		{ 30,	FigureTypes.Figure30 },
		{ 31,	FigureTypes.Figure31 },
		{ 32,	FigureTypes.Figure32 },
		{ 33,	FigureTypes.Figure33 },
		{ 34,	FigureTypes.Figure34 },
		{ 35,	FigureTypes.Figure35 },
		{ 36,	FigureTypes.Figure36 },
		{ 37,	FigureTypes.Figure37 },
		{ 38,	FigureTypes.Figure38 },
		{ 39,	FigureTypes.Figure39 },
		{ 40,	FigureTypes.Figure40 },
	};

	/// <summary>
	/// Returns 40, the number of figures, taken from the value of the MaxFigure member.
	/// </summary>
	public static int MaxFigure() {
		return (int)FigureTypes.MaxFigure;
	}
	public static string FigureName(Consts.FigureTypes type) {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return FigureNamesJP [type];
		}
		return FigureNamesEn [type];
	}
	public static string FigurePrefabName(Consts.FigureTypes type) {
		return FigurePrefabNames [type];
	}

	public static FigureTypes StageFigureType( int stage ) {
		// Stages count from 0 here. Stage 0 reads key 1 and gives Figure1, stage 39 gives
		// Figure40, and any stage below 0 or above 39 throws KeyNotFoundException.
		return StageFigureTypes[ stage + 1 ];
	}

	// 赤いピン
	private const string RedPinJP = "赤いピン";
	private const string RedPinEn = "RedPin";
	public static string RedPin() {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return RedPinJP;
		}
		return RedPinEn;
	}

	// たおした時のセーフィクス
	private const string FellDownSuffixJP = "をたおした！";
	/// <summary>
	/// The English suffix starts with a space and the Japanese one does not, because each suffix is
	/// appended straight onto a name.
	/// </summary>
	private const string FellDownSuffixEn = " Fell Down!";
	public static string FellDownSuffix () {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return FellDownSuffixJP;
		}
		return FellDownSuffixEn;
	}

	// フィギュアが取れた時のセーフィクス
	private const string FellDownFigureSuffixJP = "を手に入れた！";
	private const string FellDownFigureSuffixEn = " Get!";
	public static string FellDownFigureSuffix () {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return FellDownFigureSuffixJP;
		}
		return FellDownFigureSuffixEn;
	}

	// 赤いピンをたおした
	public static string RedPinFellDown() {
		// Joins the two with no separator, giving "RedPin Fell Down!" in English and "赤いピンをたおした！"
		// in Japanese.
		return RedPin () + FellDownSuffix ();
	}

	// フィギュアを手に入れた
	public static string FigureFellDown( Consts.FigureTypes type ) {
		// For Figure7 on an English system this gives "Dice Get!". The name and the suffix each
		// run their own check of the same system language.
		return FigureName (type) + FellDownFigureSuffix();
	}

	/// <summary>
	/// The prefab path is the table name placed under "Balls/", so BallTypes.Heavy gives
	/// "Balls/BallHeavy".
	/// </summary>
	public static string BallPrefabPath( Consts.BallTypes type ) {
		string name = BallPrefabNames [type];
		return "Balls/" + name;
	}
	/// <summary>
	/// Uses the same table name under "physic/", so Heavy gives "physic/BallHeavy" and pairs with
	/// the prefab of the same name.
	/// </summary>
	public static string BallPhysicMaterialPath( Consts.BallTypes type ) {
		string name = BallPrefabNames [type];
		return "physic/" + name;
	}

	// 高い視点カメラのボール
	private const string HighCameraBallJP = "ボール";
	private const string HighCameraBallEn = "Ball";
	public static string HighCameraBall() {
		if( Application.systemLanguage == SystemLanguage.Japanese) {
			return HighCameraBallJP;
		}
		return HighCameraBallEn;
	}

}
