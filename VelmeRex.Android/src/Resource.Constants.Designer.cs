#pragma warning disable 1591

namespace VelmeRex.Android {
	
	
	public partial class Resource {
		
		/// <summary>Auto-generated class that represents a set of resource animations.</summary>
		public partial class Animation {
			
			// aapt resource value: 0x7f04000e
			public const int grow_fade = 2130968590;

			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource colors.</summary>
		public partial class Color {
			
			// aapt resource value: 0x7f08006a
			public const int iceGray = 2131230826;

			// aapt resource value: 0x7f08006b
			public const int lightShade = 2131230827;

			// aapt resource value: 0x7f08006c
			public const int match_prep_separator = 2131230828;

			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource dimensions.</summary>
		public partial class Dimension {
			
			// aapt resource value: 0x7f0a006c
			public const int move_distance = 2131361900;

			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource IDs.</summary>
		public partial class Id {
			
			// aapt resource value: 0x7f0b0105
			public const int ConsentLayout = 2131427589;

			// aapt resource value: 0x7f0b0106
			public const int DashboardFooter = 2131427590;

			// aapt resource value: 0x7f0b0107
			public const int DashboardLeft = 2131427591;

			// aapt resource value: 0x7f0b0108
			public const int DashboardRight = 2131427592;

			// aapt resource value: 0x7f0b0109
			public const int DetailsButton = 2131427593;

			// aapt resource value: 0x7f0b010a
			public const int FeedbackFacebookButton = 2131427594;

			// aapt resource value: 0x7f0b010b
			public const int FeedbackMailButton = 2131427595;

			// aapt resource value: 0x7f0b010c
			public const int FeedbackOCSPhoneButton = 2131427596;

			// aapt resource value: 0x7f0b010d
			public const int FeedbackOCSWebsiteButton = 2131427597;

			// aapt resource value: 0x7f0b010e
			public const int FeedbackPhoneButton = 2131427598;

			// aapt resource value: 0x7f0b010f
			public const int FeedbackRatingButton = 2131427599;

			// aapt resource value: 0x7f0b0110
			public const int FeedbackTwitterButton = 2131427600;

			// aapt resource value: 0x7f0b0111
			public const int FeedbackWidgetViewButton = 2131427601;

			// aapt resource value: 0x7f0b0104
			public const int LinearContent = 2131427588;

			// aapt resource value: 0x7f0b0112
			public const int LoadingLayout = 2131427602;

			// aapt resource value: 0x7f0b0113
			public const int MatchActionView_MainLayout = 2131427603;

			// aapt resource value: 0x7f0b0114
			public const int MatchActionView_Toolbar = 2131427604;

			// aapt resource value: 0x7f0b0115
			public const int MatchActionView_Weather = 2131427605;

			// aapt resource value: 0x7f0b0116
			public const int MatchActionView_WeatherInfo = 2131427606;

			// aapt resource value: 0x7f0b0117
			public const int MatchActionView_WeatherLayout = 2131427607;

			// aapt resource value: 0x7f0b0118
			public const int MatchView_AwayRadio = 2131427608;

			// aapt resource value: 0x7f0b0119
			public const int MatchView_Date_MainLayout = 2131427609;

			// aapt resource value: 0x7f0b011a
			public const int MatchView_Duration_MainLayout = 2131427610;

			// aapt resource value: 0x7f0b011b
			public const int MatchView_HomeRadio = 2131427611;

			// aapt resource value: 0x7f0b011c
			public const int MatchView_MainLayout = 2131427612;

			// aapt resource value: 0x7f0b011d
			public const int MatchView_MatchType_Icon = 2131427613;

			// aapt resource value: 0x7f0b011e
			public const int MatchView_MatchType_MainLayout = 2131427614;

			// aapt resource value: 0x7f0b011f
			public const int MatchView_Opponent_MainLayout = 2131427615;

			// aapt resource value: 0x7f0b0120
			public const int MatchView_SaveButton = 2131427616;

			// aapt resource value: 0x7f0b0121
			public const int MatchView_Time_MainLayout = 2131427617;

			// aapt resource value: 0x7f0b0122
			public const int MatchView_Toolbar = 2131427618;

			// aapt resource value: 0x7f0b000b
			public const int MvxBindingTagUnique = 2131427339;

			// aapt resource value: 0x7f0b00ec
			public const int MvxContainer = 2131427564;

			// aapt resource value: 0x7f0b0123
			public const int NextMatchWidget_Button = 2131427619;

			// aapt resource value: 0x7f0b0124
			public const int NextMatchWidget_Image = 2131427620;

			// aapt resource value: 0x7f0b0125
			public const int NextMatchWidget_MainLayout = 2131427621;

			// aapt resource value: 0x7f0b0126
			public const int OpponentView_Save = 2131427622;

			// aapt resource value: 0x7f0b0127
			public const int OpponentVieww_MainLayout = 2131427623;

			// aapt resource value: 0x7f0b0128
			public const int OpponentsView_Add = 2131427624;

			// aapt resource value: 0x7f0b0129
			public const int OpponentsView_Toolbar = 2131427625;

			// aapt resource value: 0x7f0b012a
			public const int PreviousMatchWidget_Button = 2131427626;

			// aapt resource value: 0x7f0b012b
			public const int PreviousMatchWidget_Image = 2131427627;

			// aapt resource value: 0x7f0b012c
			public const int SettingsAlertsLayout = 2131427628;

			// aapt resource value: 0x7f0b012d
			public const int SettingsLayout = 2131427629;

			// aapt resource value: 0x7f0b012e
			public const int SettingsPerformanceLayout = 2131427630;

			// aapt resource value: 0x7f0b012f
			public const int SettingsUpgradeLayout = 2131427631;

			// aapt resource value: 0x7f0b0103
			public const int SportImageView = 2131427587;

			// aapt resource value: 0x7f0b0130
			public const int UsageDataLayout = 2131427632;

			// aapt resource value: 0x7f0b00c3
			public const int action0 = 2131427523;

			// aapt resource value: 0x7f0b0059
			public const int action_bar = 2131427417;

			// aapt resource value: 0x7f0b0002
			public const int action_bar_activity_content = 2131427330;

			// aapt resource value: 0x7f0b0058
			public const int action_bar_container = 2131427416;

			// aapt resource value: 0x7f0b0054
			public const int action_bar_root = 2131427412;

			// aapt resource value: 0x7f0b0003
			public const int action_bar_spinner = 2131427331;

			// aapt resource value: 0x7f0b003d
			public const int action_bar_subtitle = 2131427389;

			// aapt resource value: 0x7f0b003c
			public const int action_bar_title = 2131427388;

			// aapt resource value: 0x7f0b005a
			public const int action_context_bar = 2131427418;

			// aapt resource value: 0x7f0b00c7
			public const int action_divider = 2131427527;

			// aapt resource value: 0x7f0b0004
			public const int action_menu_divider = 2131427332;

			// aapt resource value: 0x7f0b0005
			public const int action_menu_presenter = 2131427333;

			// aapt resource value: 0x7f0b0056
			public const int action_mode_bar = 2131427414;

			// aapt resource value: 0x7f0b0055
			public const int action_mode_bar_stub = 2131427413;

			// aapt resource value: 0x7f0b003e
			public const int action_mode_close_button = 2131427390;

			// aapt resource value: 0x7f0b003f
			public const int activity_chooser_view_content = 2131427391;

			// aapt resource value: 0x7f0b0131
			public const int addNoteButton = 2131427633;

			// aapt resource value: 0x7f0b000c
			public const int adjust_height = 2131427340;

			// aapt resource value: 0x7f0b000d
			public const int adjust_width = 2131427341;

			// aapt resource value: 0x7f0b0049
			public const int alertTitle = 2131427401;

			// aapt resource value: 0x7f0b0036
			public const int always = 2131427382;

			// aapt resource value: 0x7f0b00bb
			public const int art = 2131427515;

			// aapt resource value: 0x7f0b0132
			public const int assistPlayersList = 2131427634;

			// aapt resource value: 0x7f0b0034
			public const int beginning = 2131427380;

			// aapt resource value: 0x7f0b0015
			public const int bottom = 2131427349;

			// aapt resource value: 0x7f0b004f
			public const int buttonPanel = 2131427407;

			// aapt resource value: 0x7f0b00c0
			public const int buttons = 2131427520;

			// aapt resource value: 0x7f0b00c4
			public const int cancel_action = 2131427524;

			// aapt resource value: 0x7f0b0133
			public const int cardOpponentClicked = 2131427635;

			// aapt resource value: 0x7f0b0134
			public const int cardOpponent_RedIcon = 2131427636;

			// aapt resource value: 0x7f0b0135
			public const int cardOpponent_YellowIcon = 2131427637;

			// aapt resource value: 0x7f0b0136
			public const int cardOpponent_YellowRedIcon = 2131427638;

			// aapt resource value: 0x7f0b0137
			public const int cardOwnClicked = 2131427639;

			// aapt resource value: 0x7f0b0138
			public const int cardPlayersList = 2131427640;

			// aapt resource value: 0x7f0b0139
			public const int cardSelectedRedIcon = 2131427641;

			// aapt resource value: 0x7f0b013a
			public const int cardSelectedYellowIcon = 2131427642;

			// aapt resource value: 0x7f0b013b
			public const int cardSelectedYellowRedIcon = 2131427643;

			// aapt resource value: 0x7f0b0016
			public const int center = 2131427350;

			// aapt resource value: 0x7f0b0017
			public const int center_horizontal = 2131427351;

			// aapt resource value: 0x7f0b0018
			public const int center_vertical = 2131427352;

			// aapt resource value: 0x7f0b0051
			public const int checkbox = 2131427409;

			// aapt resource value: 0x7f0b00ca
			public const int chronometer = 2131427530;

			// aapt resource value: 0x7f0b001f
			public const int clip_horizontal = 2131427359;

			// aapt resource value: 0x7f0b0020
			public const int clip_vertical = 2131427360;

			// aapt resource value: 0x7f0b0037
			public const int collapseActionView = 2131427383;

			// aapt resource value: 0x7f0b0102
			public const int container = 2131427586;

			// aapt resource value: 0x7f0b004a
			public const int contentPanel = 2131427402;

			// aapt resource value: 0x7f0b004e
			public const int custom = 2131427406;

			// aapt resource value: 0x7f0b004d
			public const int customPanel = 2131427405;

			// aapt resource value: 0x7f0b0069
			public const int dashFirstSection = 2131427433;

			// aapt resource value: 0x7f0b006a
			public const int dashSecondSection = 2131427434;

			// aapt resource value: 0x7f0b006b
			public const int dashThirdSection = 2131427435;

			// aapt resource value: 0x7f0b0068
			public const int dashWidgetContainer = 2131427432;

			// aapt resource value: 0x7f0b0057
			public const int decor_content_parent = 2131427415;

			// aapt resource value: 0x7f0b0042
			public const int default_activity_button = 2131427394;

			// aapt resource value: 0x7f0b00ba
			public const int default_control_frame = 2131427514;

			// aapt resource value: 0x7f0b0101
			public const int detailsButton = 2131427585;

			// aapt resource value: 0x7f0b00ea
			public const int detailsLayout = 2131427562;

			// aapt resource value: 0x7f0b0029
			public const int disableHome = 2131427369;

			// aapt resource value: 0x7f0b00c1
			public const int disconnect = 2131427521;

			// aapt resource value: 0x7f0b013c
			public const int doneButton = 2131427644;

			// aapt resource value: 0x7f0b005b
			public const int edit_query = 2131427419;

			// aapt resource value: 0x7f0b0019
			public const int end = 2131427353;

			// aapt resource value: 0x7f0b00cf
			public const int end_padder = 2131427535;

			// aapt resource value: 0x7f0b000f
			public const int enterAlways = 2131427343;

			// aapt resource value: 0x7f0b0010
			public const int enterAlwaysCollapsed = 2131427344;

			// aapt resource value: 0x7f0b0011
			public const int exitUntilCollapsed = 2131427345;

			// aapt resource value: 0x7f0b0040
			public const int expand_activities_button = 2131427392;

			// aapt resource value: 0x7f0b0050
			public const int expanded_menu = 2131427408;

			// aapt resource value: 0x7f0b013d
			public const int fab = 2131427645;

			// aapt resource value: 0x7f0b0072
			public const int feedbackBtnFacebook = 2131427442;

			// aapt resource value: 0x7f0b0070
			public const int feedbackBtnMail = 2131427440;

			// aapt resource value: 0x7f0b0075
			public const int feedbackBtnMIVENIXPhone = 2131427445;

			// aapt resource value: 0x7f0b0076
			public const int feedbackBtnMIVENIXWebsite = 2131427446;

			// aapt resource value: 0x7f0b0074
			public const int feedbackBtnPhone = 2131427444;

			// aapt resource value: 0x7f0b0071
			public const int feedbackBtnRating = 2131427441;

			// aapt resource value: 0x7f0b0073
			public const int feedbackBtnTwitter = 2131427443;

			// aapt resource value: 0x7f0b006f
			public const int feedbackViewContainer = 2131427439;

			// aapt resource value: 0x7f0b0021
			public const int fill = 2131427361;

			// aapt resource value: 0x7f0b0022
			public const int fill_horizontal = 2131427362;

			// aapt resource value: 0x7f0b001a
			public const int fill_vertical = 2131427354;

			// aapt resource value: 0x7f0b0077
			public const int firstRunContainer = 2131427447;

			// aapt resource value: 0x7f0b0078
			public const int firstRunLogo = 2131427448;

			// aapt resource value: 0x7f0b007a
			public const int firstRunStep2Box1 = 2131427450;

			// aapt resource value: 0x7f0b0079
			public const int firstRunStep2Scrollview = 2131427449;

			// aapt resource value: 0x7f0b007b
			public const int firstRunStep3BtnPlayers = 2131427451;

			// aapt resource value: 0x7f0b007c
			public const int firstRunStep4BtnPlayers = 2131427452;

			// aapt resource value: 0x7f0b0025
			public const int @fixed = 2131427365;

			// aapt resource value: 0x7f0b013e
			public const int fragmentContainer = 2131427646;

			// aapt resource value: 0x7f0b013f
			public const int fragment_container = 2131427647;

			// aapt resource value: 0x7f0b00ee
			public const int frameLayout2 = 2131427566;

			// aapt resource value: 0x7f0b0140
			public const int goalClicked = 2131427648;

			// aapt resource value: 0x7f0b0141
			public const int goalOpponentClicked = 2131427649;

			// aapt resource value: 0x7f0b0142
			public const int goalOwnClicked = 2131427650;

			// aapt resource value: 0x7f0b0143
			public const int goalPlayersList = 2131427651;

			// aapt resource value: 0x7f0b0144
			public const int goal_opponentIcon = 2131427652;

			// aapt resource value: 0x7f0b0145
			public const int goal_ownIcon = 2131427653;

			// aapt resource value: 0x7f0b00fc
			public const int headerImage = 2131427580;

			// aapt resource value: 0x7f0b0006
			public const int home = 2131427334;

			// aapt resource value: 0x7f0b002a
			public const int homeAsUp = 2131427370;

			// aapt resource value: 0x7f0b0044
			public const int icon = 2131427396;

			// aapt resource value: 0x7f0b0038
			public const int ifRoom = 2131427384;

			// aapt resource value: 0x7f0b0041
			public const int image = 2131427393;

			// aapt resource value: 0x7f0b00ce
			public const int info = 2131427534;

			// aapt resource value: 0x7f0b0000
			public const int item_touch_helper_previous_elevation = 2131427328;

			// aapt resource value: 0x7f0b001b
			public const int left = 2131427355;

			// aapt resource value: 0x7f0b0146
			public const int leftBarBackground = 2131427654;

			// aapt resource value: 0x7f0b0147
			public const int leftBarParent = 2131427655;

			// aapt resource value: 0x7f0b0148
			public const int legend = 2131427656;

			// aapt resource value: 0x7f0b0100
			public const int legendLayout = 2131427584;

			// aapt resource value: 0x7f0b00c8
			public const int line1 = 2131427528;

			// aapt resource value: 0x7f0b00cc
			public const int line3 = 2131427532;

			// aapt resource value: 0x7f0b0027
			public const int listMode = 2131427367;

			// aapt resource value: 0x7f0b0149
			public const int listView = 2131427657;

			// aapt resource value: 0x7f0b0043
			public const int list_item = 2131427395;

			// aapt resource value: 0x7f0b007f
			public const int loadingImage = 2131427455;

			// aapt resource value: 0x7f0b007d
			public const int loadingProgressBar = 2131427453;

			// aapt resource value: 0x7f0b0080
			public const int loadingProgressWheel = 2131427456;

			// aapt resource value: 0x7f0b014a
			public const int mainLayout = 2131427658;

			// aapt resource value: 0x7f0b0082
			public const int matchActionContainer = 2131427458;

			// aapt resource value: 0x7f0b0083
			public const int matchActionWeather = 2131427459;

			// aapt resource value: 0x7f0b0084
			public const int matchActionWeatherImage = 2131427460;

			// aapt resource value: 0x7f0b0085
			public const int matchActionWeatherText = 2131427461;

			// aapt resource value: 0x7f0b00b3
			public const int matchBtnSave = 2131427507;

			// aapt resource value: 0x7f0b0095
			public const int matchIconCardLeft = 2131427477;

			// aapt resource value: 0x7f0b009a
			public const int matchIconCardRight = 2131427482;

			// aapt resource value: 0x7f0b0098
			public const int matchIconGoalLeft = 2131427480;

			// aapt resource value: 0x7f0b009d
			public const int matchIconGoalRight = 2131427485;

			// aapt resource value: 0x7f0b0096
			public const int matchIconPenaltyLeft = 2131427478;

			// aapt resource value: 0x7f0b009b
			public const int matchIconPenaltyRight = 2131427483;

			// aapt resource value: 0x7f0b00ac
			public const int matchImageType = 2131427500;

			// aapt resource value: 0x7f0b00a3
			public const int matchInputTimer = 2131427491;

			// aapt resource value: 0x7f0b00a4
			public const int matchInputTimerText = 2131427492;

			// aapt resource value: 0x7f0b0094
			public const int matchLeftBarBtnCard = 2131427476;

			// aapt resource value: 0x7f0b0097
			public const int matchLeftBarBtnGoal = 2131427479;

			// aapt resource value: 0x7f0b00fb
			public const int matchLineUpBtn = 2131427579;

			// aapt resource value: 0x7f0b00f8
			public const int matchLineUpContainer = 2131427576;

			// aapt resource value: 0x7f0b00f9
			public const int matchLineUpImage = 2131427577;

			// aapt resource value: 0x7f0b00fa
			public const int matchLineUpSeperator = 2131427578;

			// aapt resource value: 0x7f0b0093
			public const int matchPlayAssistList = 2131427475;

			// aapt resource value: 0x7f0b008d
			public const int matchPlayBtnFieldGoal = 2131427469;

			// aapt resource value: 0x7f0b0089
			public const int matchPlayBtnGreen = 2131427465;

			// aapt resource value: 0x7f0b008f
			public const int matchPlayBtnPCGoal = 2131427471;

			// aapt resource value: 0x7f0b0090
			public const int matchPlayBtnPenalty = 2131427472;

			// aapt resource value: 0x7f0b008b
			public const int matchPlayBtnRed = 2131427467;

			// aapt resource value: 0x7f0b008a
			public const int matchPlayBtnYellow = 2131427466;

			// aapt resource value: 0x7f0b008c
			public const int matchPlayCardList = 2131427468;

			// aapt resource value: 0x7f0b009e
			public const int matchPlayCardsView = 2131427486;

			// aapt resource value: 0x7f0b0092
			public const int matchPlayGoalList = 2131427474;

			// aapt resource value: 0x7f0b009f
			public const int matchPlayGoalView = 2131427487;

			// aapt resource value: 0x7f0b008e
			public const int matchPlayInputGoal = 2131427470;

			// aapt resource value: 0x7f0b00a0
			public const int matchPlayInputLeftBar = 2131427488;

			// aapt resource value: 0x7f0b0091
			public const int matchPlayInputPenalty = 2131427473;

			// aapt resource value: 0x7f0b00a2
			public const int matchPlayInputRightBar = 2131427490;

			// aapt resource value: 0x7f0b00a6
			public const int matchPlayNotesButton = 2131427494;

			// aapt resource value: 0x7f0b00a5
			public const int matchPlayNotesInput = 2131427493;

			// aapt resource value: 0x7f0b00a1
			public const int matchPlayerEventsList = 2131427489;

			// aapt resource value: 0x7f0b0088
			public const int matchPlayerListButton = 2131427464;

			// aapt resource value: 0x7f0b00a7
			public const int matchPreparationContainer = 2131427495;

			// aapt resource value: 0x7f0b0099
			public const int matchRightBarBtnCard = 2131427481;

			// aapt resource value: 0x7f0b009c
			public const int matchRightBarBtnGoal = 2131427484;

			// aapt resource value: 0x7f0b00ae
			public const int matchSectionDate = 2131427502;

			// aapt resource value: 0x7f0b00b0
			public const int matchSectionDuration = 2131427504;

			// aapt resource value: 0x7f0b00ad
			public const int matchSectionOpponent = 2131427501;

			// aapt resource value: 0x7f0b00af
			public const int matchSectionTime = 2131427503;

			// aapt resource value: 0x7f0b00ab
			public const int matchSectionType = 2131427499;

			// aapt resource value: 0x7f0b00aa
			public const int matchViewContainer = 2131427498;

			// aapt resource value: 0x7f0b0087
			public const int matchesMainFragmentAdd = 2131427463;

			// aapt resource value: 0x7f0b0086
			public const int matchesMainFragmentList = 2131427462;

			// aapt resource value: 0x7f0b00a8
			public const int matchesTypesList = 2131427496;

			// aapt resource value: 0x7f0b00c6
			public const int media_actions = 2131427526;

			// aapt resource value: 0x7f0b00b9
			public const int media_route_control_frame = 2131427513;

			// aapt resource value: 0x7f0b00b5
			public const int media_route_list = 2131427509;

			// aapt resource value: 0x7f0b00be
			public const int media_route_volume_layout = 2131427518;

			// aapt resource value: 0x7f0b00bf
			public const int media_route_volume_slider = 2131427519;

			// aapt resource value: 0x7f0b00b4
			public const int menuSettings = 2131427508;

			// aapt resource value: 0x7f0b0035
			public const int middle = 2131427381;

			// aapt resource value: 0x7f0b0023
			public const int mini = 2131427363;

			// aapt resource value: 0x7f0b014b
			public const int missedPenaltyClicked = 2131427659;

			// aapt resource value: 0x7f0b002f
			public const int multiply = 2131427375;

			// aapt resource value: 0x7f0b00a9
			public const int myToolbar = 2131427497;

			// aapt resource value: 0x7f0b0081
			public const int my_awesome_toolbar = 2131427457;

			// aapt resource value: 0x7f0b014c
			public const int myfab = 2131427660;

			// aapt resource value: 0x7f0b00e8
			public const int mytoolbar = 2131427560;

			// aapt resource value: 0x7f0b0039
			public const int never = 2131427385;

			// aapt resource value: 0x7f0b014d
			public const int newNoteText = 2131427661;

			// aapt resource value: 0x7f0b00f6
			public const int nextMatchContainer = 2131427574;

			// aapt resource value: 0x7f0b000e
			public const int none = 2131427342;

			// aapt resource value: 0x7f0b0024
			public const int normal = 2131427364;

			// aapt resource value: 0x7f0b00d3
			public const int opponentBtnSave = 2131427539;

			// aapt resource value: 0x7f0b00d0
			public const int opponentsBtnAdd = 2131427536;

			// aapt resource value: 0x7f0b00d1
			public const int opponentsViewContainer = 2131427537;

			// aapt resource value: 0x7f0b00ef
			public const int overlay = 2131427567;

			// aapt resource value: 0x7f0b014e
			public const int ownGoalClicked = 2131427662;

			// aapt resource value: 0x7f0b0013
			public const int parallax = 2131427347;

			// aapt resource value: 0x7f0b014f
			public const int parentLinearLayout = 2131427663;

			// aapt resource value: 0x7f0b0046
			public const int parentPanel = 2131427398;

			// aapt resource value: 0x7f0b0014
			public const int pin = 2131427348;

			// aapt resource value: 0x7f0b0150
			public const int pitchBackground = 2131427664;

			// aapt resource value: 0x7f0b00bc
			public const int play_pause = 2131427516;

			// aapt resource value: 0x7f0b00d4
			public const int playedMatchSummaryBtnMail = 2131427540;

			// aapt resource value: 0x7f0b00d6
			public const int playerBtnCamera = 2131427542;

			// aapt resource value: 0x7f0b00d8
			public const int playerBtnCamera2 = 2131427544;

			// aapt resource value: 0x7f0b00d9
			public const int playerFragmentBtnSave = 2131427545;

			// aapt resource value: 0x7f0b00d7
			public const int playerFragmentImage = 2131427543;

			// aapt resource value: 0x7f0b00d5
			public const int playerScrollView = 2131427541;

			// aapt resource value: 0x7f0b0151
			public const int player_camera = 2131427665;

			// aapt resource value: 0x7f0b0152
			public const int player_image = 2131427666;

			// aapt resource value: 0x7f0b0153
			public const int player_save = 2131427667;

			// aapt resource value: 0x7f0b0154
			public const int player_scroll = 2131427668;

			// aapt resource value: 0x7f0b00eb
			public const int plotContainer = 2131427563;

			// aapt resource value: 0x7f0b0155
			public const int plotView = 2131427669;

			// aapt resource value: 0x7f0b0156
			public const int prepContainer = 2131427670;

			// aapt resource value: 0x7f0b0007
			public const int progress_circular = 2131427335;

			// aapt resource value: 0x7f0b0008
			public const int progress_horizontal = 2131427336;

			// aapt resource value: 0x7f0b0053
			public const int radio = 2131427411;

			// aapt resource value: 0x7f0b00b2
			public const int radioAway = 2131427506;

			// aapt resource value: 0x7f0b00b1
			public const int radioHome = 2131427505;

			// aapt resource value: 0x7f0b0157
			public const int redCardClicked = 2131427671;

			// aapt resource value: 0x7f0b001c
			public const int right = 2131427356;

			// aapt resource value: 0x7f0b0158
			public const int rightView = 2131427672;

			// aapt resource value: 0x7f0b0159
			public const int rootCardView = 2131427673;

			// aapt resource value: 0x7f0b015a
			public const int rootGoalView = 2131427674;

			// aapt resource value: 0x7f0b015b
			public const int rootInputView = 2131427675;

			// aapt resource value: 0x7f0b00b7
			public const int route_name = 2131427511;

			// aapt resource value: 0x7f0b0030
			public const int screen = 2131427376;

			// aapt resource value: 0x7f0b0012
			public const int scroll = 2131427346;

			// aapt resource value: 0x7f0b004b
			public const int scrollView = 2131427403;

			// aapt resource value: 0x7f0b015c
			public const int scrollView1 = 2131427676;

			// aapt resource value: 0x7f0b0026
			public const int scrollable = 2131427366;

			// aapt resource value: 0x7f0b005d
			public const int search_badge = 2131427421;

			// aapt resource value: 0x7f0b005c
			public const int search_bar = 2131427420;

			// aapt resource value: 0x7f0b005e
			public const int search_button = 2131427422;

			// aapt resource value: 0x7f0b0063
			public const int search_close_btn = 2131427427;

			// aapt resource value: 0x7f0b005f
			public const int search_edit_frame = 2131427423;

			// aapt resource value: 0x7f0b0065
			public const int search_go_btn = 2131427429;

			// aapt resource value: 0x7f0b0060
			public const int search_mag_icon = 2131427424;

			// aapt resource value: 0x7f0b0061
			public const int search_plate = 2131427425;

			// aapt resource value: 0x7f0b0062
			public const int search_src_text = 2131427426;

			// aapt resource value: 0x7f0b0066
			public const int search_voice_btn = 2131427430;

			// aapt resource value: 0x7f0b015d
			public const int secondYellowCardClicked = 2131427677;

			// aapt resource value: 0x7f0b0067
			public const int select_dialog_listview = 2131427431;

			// aapt resource value: 0x7f0b00b8
			public const int settings = 2131427512;

			// aapt resource value: 0x7f0b00e9
			public const int settingsContainer = 2131427561;

			// aapt resource value: 0x7f0b00e3
			public const int settingsDetailBtnDatabase = 2131427555;

			// aapt resource value: 0x7f0b00e4
			public const int settingsDetailBtnDatabaseWipe = 2131427556;

			// aapt resource value: 0x7f0b00de
			public const int settingsDetailFragmentBtnSave = 2131427550;

			// aapt resource value: 0x7f0b00dc
			public const int settingsDetailHalfDuration = 2131427548;

			// aapt resource value: 0x7f0b00db
			public const int settingsDetailNrOfPlayers = 2131427547;

			// aapt resource value: 0x7f0b00da
			public const int settingsDetailSection1 = 2131427546;

			// aapt resource value: 0x7f0b00df
			public const int settingsDetailSection2 = 2131427551;

			// aapt resource value: 0x7f0b00e2
			public const int settingsDetailSection3 = 2131427554;

			// aapt resource value: 0x7f0b00d2
			public const int settingsDetailTeamName = 2131427538;

			// aapt resource value: 0x7f0b00dd
			public const int settingsDetailTemperature = 2131427549;

			// aapt resource value: 0x7f0b00e0
			public const int settingsDetailVersion = 2131427552;

			// aapt resource value: 0x7f0b00e1
			public const int settingsDetailWebsite = 2131427553;

			// aapt resource value: 0x7f0b015e
			public const int settingsDetailsBtnDBWipe = 2131427678;

			// aapt resource value: 0x7f0b015f
			public const int settingsDetailsBtnFillDb = 2131427679;

			// aapt resource value: 0x7f0b0160
			public const int settingsDetailsDataLayout = 2131427680;

			// aapt resource value: 0x7f0b0161
			public const int settingsDetailsHalfDurationSpinner = 2131427681;

			// aapt resource value: 0x7f0b0162
			public const int settingsDetailsMatchSpinner = 2131427682;

			// aapt resource value: 0x7f0b0163
			public const int settingsDetailsSave = 2131427683;

			// aapt resource value: 0x7f0b0164
			public const int settingsDetailsTeamLayout = 2131427684;

			// aapt resource value: 0x7f0b0165
			public const int settingsDetailsTemperatureSpinner = 2131427685;

			// aapt resource value: 0x7f0b0166
			public const int settingsDetailsVersionLayout = 2131427686;

			// aapt resource value: 0x7f0b0167
			public const int settingsDetailsWebsiteLayout = 2131427687;

			// aapt resource value: 0x7f0b00e5
			public const int settingsSection1 = 2131427557;

			// aapt resource value: 0x7f0b00e6
			public const int settingsSection2 = 2131427558;

			// aapt resource value: 0x7f0b00e7
			public const int settingsSection3 = 2131427559;

			// aapt resource value: 0x7f0b0052
			public const int shortcut = 2131427410;

			// aapt resource value: 0x7f0b002b
			public const int showCustom = 2131427371;

			// aapt resource value: 0x7f0b002c
			public const int showHome = 2131427372;

			// aapt resource value: 0x7f0b002d
			public const int showTitle = 2131427373;

			// aapt resource value: 0x7f0b006d
			public const int snackbar_action = 2131427437;

			// aapt resource value: 0x7f0b006c
			public const int snackbar_text = 2131427436;

			// aapt resource value: 0x7f0b0168
			public const int spinner = 2131427688;

			// aapt resource value: 0x7f0b0009
			public const int split_action_bar = 2131427337;

			// aapt resource value: 0x7f0b0031
			public const int src_atop = 2131427377;

			// aapt resource value: 0x7f0b0032
			public const int src_in = 2131427378;

			// aapt resource value: 0x7f0b0033
			public const int src_over = 2131427379;

			// aapt resource value: 0x7f0b001d
			public const int start = 2131427357;

			// aapt resource value: 0x7f0b0169
			public const int statisticsPlotView = 2131427689;

			// aapt resource value: 0x7f0b00ed
			public const int statisticsWidgetType = 2131427565;

			// aapt resource value: 0x7f0b016a
			public const int statisticsWidget_bottom = 2131427690;

			// aapt resource value: 0x7f0b016b
			public const int statisticsWidget_second = 2131427691;

			// aapt resource value: 0x7f0b016c
			public const int statisticsWidget_top = 2131427692;

			// aapt resource value: 0x7f0b00f0
			public const int statsSecion1 = 2131427568;

			// aapt resource value: 0x7f0b00f1
			public const int statsSecion2 = 2131427569;

			// aapt resource value: 0x7f0b00f2
			public const int statsSecion3 = 2131427570;

			// aapt resource value: 0x7f0b00c5
			public const int status_bar_latest_event_content = 2131427525;

			// aapt resource value: 0x7f0b00c2
			public const int stop = 2131427522;

			// aapt resource value: 0x7f0b0064
			public const int submit_area = 2131427428;

			// aapt resource value: 0x7f0b016d
			public const int substituteBackground = 2131427693;

			// aapt resource value: 0x7f0b00bd
			public const int subtitle = 2131427517;

			// aapt resource value: 0x7f0b016e
			public const int tOOLBAR = 2131427694;

			// aapt resource value: 0x7f0b0028
			public const int tabMode = 2131427368;

			// aapt resource value: 0x7f0b016f
			public const int teamLayout = 2131427695;

			// aapt resource value: 0x7f0b00f4
			public const int teamMainFragmentBtnAdd = 2131427572;

			// aapt resource value: 0x7f0b00f3
			public const int teamMainFragmentList = 2131427571;

			// aapt resource value: 0x7f0b0170
			public const int teamsItemsTeam = 2131427696;

			// aapt resource value: 0x7f0b00f5
			public const int teamscontainer = 2131427573;

			// aapt resource value: 0x7f0b00cd
			public const int text = 2131427533;

			// aapt resource value: 0x7f0b00cb
			public const int text2 = 2131427531;

			// aapt resource value: 0x7f0b004c
			public const int textSpacerNoButtons = 2131427404;

			// aapt resource value: 0x7f0b007e
			public const int textViewStatus = 2131427454;

			// aapt resource value: 0x7f0b00c9
			public const int time = 2131427529;

			// aapt resource value: 0x7f0b0171
			public const int timeBox = 2131427697;

			// aapt resource value: 0x7f0b0172
			public const int timeBoxIcon = 2131427698;

			// aapt resource value: 0x7f0b0045
			public const int title = 2131427397;

			// aapt resource value: 0x7f0b00b6
			public const int title_bar = 2131427510;

			// aapt resource value: 0x7f0b0048
			public const int title_template = 2131427400;

			// aapt resource value: 0x7f0b006e
			public const int toolbar = 2131427438;

			// aapt resource value: 0x7f0b001e
			public const int top = 2131427358;

			// aapt resource value: 0x7f0b0047
			public const int topPanel = 2131427399;

			// aapt resource value: 0x7f0b0173
			public const int txtDetailsVersionNumber = 2131427699;

			// aapt resource value: 0x7f0b000a
			public const int up = 2131427338;

			// aapt resource value: 0x7f0b002e
			public const int useLogo = 2131427374;

			// aapt resource value: 0x7f0b0001
			public const int view_offset_helper = 2131427329;

			// aapt resource value: 0x7f0b00f7
			public const int widgetFeedbackButton = 2131427575;

			// aapt resource value: 0x7f0b00ff
			public const int widgetLayout = 2131427583;

			// aapt resource value: 0x7f0b00fd
			public const int widgetNextMatchBtn = 2131427581;

			// aapt resource value: 0x7f0b00fe
			public const int widgetPreviousMatchBtn = 2131427582;

			// aapt resource value: 0x7f0b003a
			public const int withText = 2131427386;

			// aapt resource value: 0x7f0b003b
			public const int wrap_content = 2131427387;

			// aapt resource value: 0x7f0b0174
			public const int yellowCardClicked = 2131427700;

			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource drawables.</summary>
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int abc_ab_share_pack_mtrl_alpha = 2130837504;

			// aapt resource value: 0x7f020001
			public const int abc_action_bar_item_background_material = 2130837505;

			// aapt resource value: 0x7f020002
			public const int abc_btn_borderless_material = 2130837506;

			// aapt resource value: 0x7f020003
			public const int abc_btn_check_material = 2130837507;

			// aapt resource value: 0x7f020004
			public const int abc_btn_check_to_on_mtrl_000 = 2130837508;

			// aapt resource value: 0x7f020005
			public const int abc_btn_check_to_on_mtrl_015 = 2130837509;

			// aapt resource value: 0x7f020006
			public const int abc_btn_colored_material = 2130837510;

			// aapt resource value: 0x7f020007
			public const int abc_btn_default_mtrl_shape = 2130837511;

			// aapt resource value: 0x7f020008
			public const int abc_btn_radio_material = 2130837512;

			// aapt resource value: 0x7f020009
			public const int abc_btn_radio_to_on_mtrl_000 = 2130837513;

			// aapt resource value: 0x7f02000a
			public const int abc_btn_radio_to_on_mtrl_015 = 2130837514;

			// aapt resource value: 0x7f02000b
			public const int abc_btn_rating_star_off_mtrl_alpha = 2130837515;

			// aapt resource value: 0x7f02000c
			public const int abc_btn_rating_star_on_mtrl_alpha = 2130837516;

			// aapt resource value: 0x7f02000d
			public const int abc_btn_switch_to_on_mtrl_00001 = 2130837517;

			// aapt resource value: 0x7f02000e
			public const int abc_btn_switch_to_on_mtrl_00012 = 2130837518;

			// aapt resource value: 0x7f02000f
			public const int abc_cab_background_internal_bg = 2130837519;

			// aapt resource value: 0x7f020010
			public const int abc_cab_background_top_material = 2130837520;

			// aapt resource value: 0x7f020011
			public const int abc_cab_background_top_mtrl_alpha = 2130837521;

			// aapt resource value: 0x7f020012
			public const int abc_control_background_material = 2130837522;

			// aapt resource value: 0x7f020013
			public const int abc_dialog_material_background_dark = 2130837523;

			// aapt resource value: 0x7f020014
			public const int abc_dialog_material_background_light = 2130837524;

			// aapt resource value: 0x7f020015
			public const int abc_edit_text_material = 2130837525;

			// aapt resource value: 0x7f020016
			public const int abc_ic_ab_back_mtrl_am_alpha = 2130837526;

			// aapt resource value: 0x7f020017
			public const int abc_ic_clear_mtrl_alpha = 2130837527;

			// aapt resource value: 0x7f020018
			public const int abc_ic_commit_search_api_mtrl_alpha = 2130837528;

			// aapt resource value: 0x7f020019
			public const int abc_ic_go_search_api_mtrl_alpha = 2130837529;

			// aapt resource value: 0x7f02001a
			public const int abc_ic_menu_copy_mtrl_am_alpha = 2130837530;

			// aapt resource value: 0x7f02001b
			public const int abc_ic_menu_cut_mtrl_alpha = 2130837531;

			// aapt resource value: 0x7f02001c
			public const int abc_ic_menu_moreoverflow_mtrl_alpha = 2130837532;

			// aapt resource value: 0x7f02001d
			public const int abc_ic_menu_paste_mtrl_am_alpha = 2130837533;

			// aapt resource value: 0x7f02001e
			public const int abc_ic_menu_selectall_mtrl_alpha = 2130837534;

			// aapt resource value: 0x7f02001f
			public const int abc_ic_menu_share_mtrl_alpha = 2130837535;

			// aapt resource value: 0x7f020020
			public const int abc_ic_search_api_mtrl_alpha = 2130837536;

			// aapt resource value: 0x7f020021
			public const int abc_ic_voice_search_api_mtrl_alpha = 2130837537;

			// aapt resource value: 0x7f020022
			public const int abc_item_background_holo_dark = 2130837538;

			// aapt resource value: 0x7f020023
			public const int abc_item_background_holo_light = 2130837539;

			// aapt resource value: 0x7f020024
			public const int abc_list_divider_mtrl_alpha = 2130837540;

			// aapt resource value: 0x7f020025
			public const int abc_list_focused_holo = 2130837541;

			// aapt resource value: 0x7f020026
			public const int abc_list_longpressed_holo = 2130837542;

			// aapt resource value: 0x7f020027
			public const int abc_list_pressed_holo_dark = 2130837543;

			// aapt resource value: 0x7f020028
			public const int abc_list_pressed_holo_light = 2130837544;

			// aapt resource value: 0x7f020029
			public const int abc_list_selector_background_transition_holo_dark = 2130837545;

			// aapt resource value: 0x7f02002a
			public const int abc_list_selector_background_transition_holo_light = 2130837546;

			// aapt resource value: 0x7f02002b
			public const int abc_list_selector_disabled_holo_dark = 2130837547;

			// aapt resource value: 0x7f02002c
			public const int abc_list_selector_disabled_holo_light = 2130837548;

			// aapt resource value: 0x7f02002d
			public const int abc_list_selector_holo_dark = 2130837549;

			// aapt resource value: 0x7f02002e
			public const int abc_list_selector_holo_light = 2130837550;

			// aapt resource value: 0x7f02002f
			public const int abc_menu_hardkey_panel_mtrl_mult = 2130837551;

			// aapt resource value: 0x7f020030
			public const int abc_popup_background_mtrl_mult = 2130837552;

			// aapt resource value: 0x7f020031
			public const int abc_ratingbar_full_material = 2130837553;

			// aapt resource value: 0x7f020032
			public const int abc_spinner_mtrl_am_alpha = 2130837554;

			// aapt resource value: 0x7f020033
			public const int abc_spinner_textfield_background_material = 2130837555;

			// aapt resource value: 0x7f020034
			public const int abc_switch_thumb_material = 2130837556;

			// aapt resource value: 0x7f020035
			public const int abc_switch_track_mtrl_alpha = 2130837557;

			// aapt resource value: 0x7f020036
			public const int abc_tab_indicator_material = 2130837558;

			// aapt resource value: 0x7f020037
			public const int abc_tab_indicator_mtrl_alpha = 2130837559;

			// aapt resource value: 0x7f020038
			public const int abc_text_cursor_material = 2130837560;

			// aapt resource value: 0x7f020039
			public const int abc_textfield_activated_mtrl_alpha = 2130837561;

			// aapt resource value: 0x7f02003a
			public const int abc_textfield_default_mtrl_alpha = 2130837562;

			// aapt resource value: 0x7f02003b
			public const int abc_textfield_search_activated_mtrl_alpha = 2130837563;

			// aapt resource value: 0x7f02003c
			public const int abc_textfield_search_default_mtrl_alpha = 2130837564;

			// aapt resource value: 0x7f02003d
			public const int abc_textfield_search_material = 2130837565;

			// aapt resource value: 0x7f0200d6
			public const int back = 2130837718;

			// aapt resource value: 0x7f0200d7
			public const int ball_img = 2130837719;

			// aapt resource value: 0x7f0200d8
			public const int ball_img_filled = 2130837720;

			// aapt resource value: 0x7f0200d9
			public const int ball_img_filled_white = 2130837721;

			// aapt resource value: 0x7f0200da
			public const int ball_img_outlined = 2130837722;

			// aapt resource value: 0x7f0200db
			public const int ball_img_outlined_white = 2130837723;

			// aapt resource value: 0x7f0200dc
			public const int ball_img_white = 2130837724;

			// aapt resource value: 0x7f0200dd
			public const int card = 2130837725;

			// aapt resource value: 0x7f0200de
			public const int chain = 2130837726;

			// aapt resource value: 0x7f0200df
			public const int chain_selected = 2130837727;

			// aapt resource value: 0x7f0200e0
			public const int circle_injured = 2130837728;

			// aapt resource value: 0x7f0200e1
			public const int circle_off = 2130837729;

			// aapt resource value: 0x7f0200e2
			public const int circle_on = 2130837730;

			// aapt resource value: 0x7f0200e3
			public const int circle_suspended = 2130837731;

			// aapt resource value: 0x7f0200e4
			public const int cloudy = 2130837732;

			// aapt resource value: 0x7f02003e
			public const int common_full_open_on_phone = 2130837566;

			// aapt resource value: 0x7f02003f
			public const int common_ic_googleplayservices = 2130837567;

			// aapt resource value: 0x7f0200e5
			public const int corner = 2130837733;

			// aapt resource value: 0x7f020040
			public const int design_fab_background = 2130837568;

			// aapt resource value: 0x7f020041
			public const int design_snackbar_background = 2130837569;

			// aapt resource value: 0x7f020042
			public const int dialog_saved = 2130837570;

			// aapt resource value: 0x7f0200e6
			public const int drizzle = 2130837734;

			// aapt resource value: 0x7f020043
			public const int edit = 2130837571;

			// aapt resource value: 0x7f0200e7
			public const int extremeweather = 2130837735;

			// aapt resource value: 0x7f020044
			public const int fab_shadow = 2130837572;

			// aapt resource value: 0x7f020045
			public const int fab_shadow_mini = 2130837573;

			// aapt resource value: 0x7f020046
			public const int feedbackMIVENIX = 2130837574;

			// aapt resource value: 0x7f020047
			public const int firstrunlogo_football = 2130837575;

			// aapt resource value: 0x7f020048
			public const int firstrunlogo_hockey = 2130837576;

			// aapt resource value: 0x7f02010f
			public const int foam = 2130837775;

			// aapt resource value: 0x7f0200e8
			public const int fog = 2130837736;

			// aapt resource value: 0x7f0200e9
			public const int gol = 2130837737;

			// aapt resource value: 0x7f0200ea
			public const int heavyrain = 2130837738;

			// aapt resource value: 0x7f0200eb
			public const int hfoam = 2130837739;

			// aapt resource value: 0x7f0200d5
			public const int hockey_player_icon = 2130837717;

			// aapt resource value: 0x7f0200ec
			public const int hockeycard = 2130837740;

			// aapt resource value: 0x7f020110
			public const int hockeyfoam = 2130837776;

			// aapt resource value: 0x7f020049
			public const int ic_add_white_24dp = 2130837577;

			// aapt resource value: 0x7f02004a
			public const int ic_cast_dark = 2130837578;

			// aapt resource value: 0x7f02004b
			public const int ic_cast_disabled_light = 2130837579;

			// aapt resource value: 0x7f02004c
			public const int ic_cast_light = 2130837580;

			// aapt resource value: 0x7f02004d
			public const int ic_cast_off_light = 2130837581;

			// aapt resource value: 0x7f02004e
			public const int ic_cast_on_0_light = 2130837582;

			// aapt resource value: 0x7f02004f
			public const int ic_cast_on_1_light = 2130837583;

			// aapt resource value: 0x7f020050
			public const int ic_cast_on_2_light = 2130837584;

			// aapt resource value: 0x7f020051
			public const int ic_cast_on_light = 2130837585;

			// aapt resource value: 0x7f0200ed
			public const int ic_clear = 2130837741;

			// aapt resource value: 0x7f020052
			public const int ic_errorstatus = 2130837586;

			// aapt resource value: 0x7f020053
			public const int ic_media_pause = 2130837587;

			// aapt resource value: 0x7f020054
			public const int ic_media_play = 2130837588;

			// aapt resource value: 0x7f020055
			public const int ic_media_route_disabled_mono_dark = 2130837589;

			// aapt resource value: 0x7f020056
			public const int ic_media_route_off_mono_dark = 2130837590;

			// aapt resource value: 0x7f020057
			public const int ic_media_route_on_0_mono_dark = 2130837591;

			// aapt resource value: 0x7f020058
			public const int ic_media_route_on_1_mono_dark = 2130837592;

			// aapt resource value: 0x7f020059
			public const int ic_media_route_on_2_mono_dark = 2130837593;

			// aapt resource value: 0x7f02005a
			public const int ic_media_route_on_mono_dark = 2130837594;

			// aapt resource value: 0x7f02005b
			public const int ic_pause_dark = 2130837595;

			// aapt resource value: 0x7f02005c
			public const int ic_pause_light = 2130837596;

			// aapt resource value: 0x7f02005d
			public const int ic_play_dark = 2130837597;

			// aapt resource value: 0x7f02005e
			public const int ic_play_light = 2130837598;

			// aapt resource value: 0x7f02005f
			public const int ic_setting_dark = 2130837599;

			// aapt resource value: 0x7f020060
			public const int ic_setting_light = 2130837600;

			// aapt resource value: 0x7f020061
			public const int ic_successstatus = 2130837601;

			// aapt resource value: 0x7f020062
			public const int icon = 2130837602;

			// aapt resource value: 0x7f0200ee
			public const int icon_back = 2130837742;

			// aapt resource value: 0x7f020063
			public const int icon_feedbackFacebook = 2130837603;

			// aapt resource value: 0x7f020064
			public const int icon_feedbackMail = 2130837604;

			// aapt resource value: 0x7f020065
			public const int icon_feedbackPhone = 2130837605;

			// aapt resource value: 0x7f020066
			public const int icon_feedbackRate = 2130837606;

			// aapt resource value: 0x7f020067
			public const int icon_feedbackTwitter = 2130837607;

			// aapt resource value: 0x7f020068
			public const int icon_feedbackWebsite = 2130837608;

			// aapt resource value: 0x7f0200ef
			public const int icon_goal_opponent = 2130837743;

			// aapt resource value: 0x7f0200f0
			public const int icon_goal_opponent_blue = 2130837744;

			// aapt resource value: 0x7f0200f1
			public const int icon_goal_own = 2130837745;

			// aapt resource value: 0x7f0200f2
			public const int icon_goal_own_blue = 2130837746;

			// aapt resource value: 0x7f020069
			public const int icon_mail = 2130837609;

			// aapt resource value: 0x7f0200f3
			public const int icon_menu_cardred = 2130837747;

			// aapt resource value: 0x7f0200f4
			public const int icon_menu_cardred_blue = 2130837748;

			// aapt resource value: 0x7f0200f5
			public const int icon_menu_cardyellow = 2130837749;

			// aapt resource value: 0x7f0200f6
			public const int icon_menu_cardyellow_blue = 2130837750;

			// aapt resource value: 0x7f0200f7
			public const int icon_menu_cardyellowred = 2130837751;

			// aapt resource value: 0x7f0200f8
			public const int icon_menu_cardyellowred_blue = 2130837752;

			// aapt resource value: 0x7f02006a
			public const int icon_player = 2130837610;

			// aapt resource value: 0x7f0200f9
			public const int jugador_default = 2130837753;

			// aapt resource value: 0x7f02006b
			public const int lineup = 2130837611;

			// aapt resource value: 0x7f02006c
			public const int match_competition = 2130837612;

			// aapt resource value: 0x7f02006d
			public const int match_competition_white = 2130837613;

			// aapt resource value: 0x7f02006e
			public const int match_cup = 2130837614;

			// aapt resource value: 0x7f02006f
			public const int match_cup_white = 2130837615;

			// aapt resource value: 0x7f020070
			public const int match_friendly = 2130837616;

			// aapt resource value: 0x7f020071
			public const int match_friendly_white = 2130837617;

			// aapt resource value: 0x7f020072
			public const int match_goal_football = 2130837618;

			// aapt resource value: 0x7f020073
			public const int match_goal_hockey = 2130837619;

			// aapt resource value: 0x7f020074
			public const int match_greencard = 2130837620;

			// aapt resource value: 0x7f020075
			public const int match_next = 2130837621;

			// aapt resource value: 0x7f020076
			public const int match_next_done = 2130837622;

			// aapt resource value: 0x7f020077
			public const int match_penalty_football = 2130837623;

			// aapt resource value: 0x7f020078
			public const int match_penalty_hockey = 2130837624;

			// aapt resource value: 0x7f020079
			public const int match_penaltycorner = 2130837625;

			// aapt resource value: 0x7f0200fa
			public const int match_prep_summer = 2130837754;

			// aapt resource value: 0x7f0200fb
			public const int match_prep_winter = 2130837755;

			// aapt resource value: 0x7f02007a
			public const int match_redcard = 2130837626;

			// aapt resource value: 0x7f0200fc
			public const int match_type_balloon = 2130837756;

			// aapt resource value: 0x7f0200fd
			public const int match_type_rosette = 2130837757;

			// aapt resource value: 0x7f0200fe
			public const int match_type_trophy = 2130837758;

			// aapt resource value: 0x7f02007b
			public const int match_yellowcard = 2130837627;

			// aapt resource value: 0x7f02007c
			public const int matchButtonCircle = 2130837628;

			// aapt resource value: 0x7f02007d
			public const int matchdate = 2130837629;

			// aapt resource value: 0x7f02007e
			public const int matchduration = 2130837630;

			// aapt resource value: 0x7f02007f
			public const int matchevent_assist = 2130837631;

			// aapt resource value: 0x7f020080
			public const int matchevent_corner = 2130837632;

			// aapt resource value: 0x7f020081
			public const int matchevent_formation = 2130837633;

			// aapt resource value: 0x7f020082
			public const int matchevent_foul = 2130837634;

			// aapt resource value: 0x7f020083
			public const int matchevent_general_football = 2130837635;

			// aapt resource value: 0x7f020084
			public const int matchevent_general_hockey = 2130837636;

			// aapt resource value: 0x7f020085
			public const int matchevent_goal_football = 2130837637;

			// aapt resource value: 0x7f020086
			public const int matchevent_goal_hockey = 2130837638;

			// aapt resource value: 0x7f020087
			public const int matchevent_pc = 2130837639;

			// aapt resource value: 0x7f020088
			public const int matchevent_penalty_football = 2130837640;

			// aapt resource value: 0x7f020089
			public const int matchevent_penalty_hockey = 2130837641;

			// aapt resource value: 0x7f02008a
			public const int matchevent_sub = 2130837642;

			// aapt resource value: 0x7f02008b
			public const int matchevent_time = 2130837643;

			// aapt resource value: 0x7f02008c
			public const int matchIconCard_football = 2130837644;

			// aapt resource value: 0x7f02008d
			public const int matchIconCard_hockey = 2130837645;

			// aapt resource value: 0x7f02008e
			public const int matchIconCorner = 2130837646;

			// aapt resource value: 0x7f02008f
			public const int matchIconFoul = 2130837647;

			// aapt resource value: 0x7f020090
			public const int matchIconGoal_football = 2130837648;

			// aapt resource value: 0x7f020091
			public const int matchIconGoal_hockey = 2130837649;

			// aapt resource value: 0x7f020092
			public const int matchIconPC = 2130837650;

			// aapt resource value: 0x7f020093
			public const int matchIconPenalty_football = 2130837651;

			// aapt resource value: 0x7f020094
			public const int matchIconPenalty_hockey = 2130837652;

			// aapt resource value: 0x7f020095
			public const int matchopponent = 2130837653;

			// aapt resource value: 0x7f020096
			public const int matchtime = 2130837654;

			// aapt resource value: 0x7f020097
			public const int matchTimerCircle = 2130837655;

			// aapt resource value: 0x7f020098
			public const int matchWeather1 = 2130837656;

			// aapt resource value: 0x7f020099
			public const int matchWeather2 = 2130837657;

			// aapt resource value: 0x7f02009a
			public const int matchWeather3 = 2130837658;

			// aapt resource value: 0x7f02009b
			public const int matchWeather4 = 2130837659;

			// aapt resource value: 0x7f02009c
			public const int matchWeather5 = 2130837660;

			// aapt resource value: 0x7f02009d
			public const int matchWeather6 = 2130837661;

			// aapt resource value: 0x7f02009e
			public const int matchWeather7 = 2130837662;

			// aapt resource value: 0x7f02009f
			public const int menu_settings = 2130837663;

			// aapt resource value: 0x7f0200a0
			public const int mr_ic_cast_dark = 2130837664;

			// aapt resource value: 0x7f0200a1
			public const int mr_ic_cast_light = 2130837665;

			// aapt resource value: 0x7f0200a2
			public const int mr_ic_media_route_connecting_mono_dark = 2130837666;

			// aapt resource value: 0x7f0200a3
			public const int mr_ic_media_route_connecting_mono_light = 2130837667;

			// aapt resource value: 0x7f0200a4
			public const int mr_ic_media_route_mono_dark = 2130837668;

			// aapt resource value: 0x7f0200a5
			public const int mr_ic_media_route_mono_light = 2130837669;

			// aapt resource value: 0x7f0200a6
			public const int mr_ic_pause_dark = 2130837670;

			// aapt resource value: 0x7f0200a7
			public const int mr_ic_pause_light = 2130837671;

			// aapt resource value: 0x7f0200a8
			public const int mr_ic_play_dark = 2130837672;

			// aapt resource value: 0x7f0200a9
			public const int mr_ic_play_light = 2130837673;

			// aapt resource value: 0x7f0200aa
			public const int mr_ic_settings_dark = 2130837674;

			// aapt resource value: 0x7f0200ab
			public const int mr_ic_settings_light = 2130837675;

			// aapt resource value: 0x7f0200ac
			public const int note = 2130837676;

			// aapt resource value: 0x7f0200ad
			public const int opponent_select = 2130837677;

			// aapt resource value: 0x7f0200ae
			public const int opponent_selected = 2130837678;

			// aapt resource value: 0x7f0200d3
			public const int outside_sport_event_logo = 2130837715;

			// aapt resource value: 0x7f0200ff
			public const int partlycloudy = 2130837759;

			// aapt resource value: 0x7f020100
			public const int pause = 2130837760;

			// aapt resource value: 0x7f020101
			public const int penalty = 2130837761;

			// aapt resource value: 0x7f0200af
			public const int pitch_football = 2130837679;

			// aapt resource value: 0x7f0200b0
			public const int pitch_hockey = 2130837680;

			// aapt resource value: 0x7f020102
			public const int play = 2130837762;

			// aapt resource value: 0x7f0200b1
			public const int player_add = 2130837681;

			// aapt resource value: 0x7f0200b2
			public const int player_photo = 2130837682;

			// aapt resource value: 0x7f0200b3
			public const int player_placeholder = 2130837683;

			// aapt resource value: 0x7f0200b4
			public const int player_status_base = 2130837684;

			// aapt resource value: 0x7f0200b5
			public const int player_status_injured = 2130837685;

			// aapt resource value: 0x7f0200b6
			public const int player_status_notpresent = 2130837686;

			// aapt resource value: 0x7f0200b7
			public const int player_status_sub = 2130837687;

			// aapt resource value: 0x7f0200b8
			public const int Ripple = 2130837688;

			// aapt resource value: 0x7f0200b9
			public const int roundedbg = 2130837689;

			// aapt resource value: 0x7f0200ba
			public const int roundedbgdark = 2130837690;

			// aapt resource value: 0x7f0200bb
			public const int settings_dbfill = 2130837691;

			// aapt resource value: 0x7f0200bc
			public const int settings_dbwipe = 2130837692;

			// aapt resource value: 0x7f0200bd
			public const int settings_info = 2130837693;

			// aapt resource value: 0x7f0200be
			public const int settings_team = 2130837694;

			// aapt resource value: 0x7f0200bf
			public const int settings_test = 2130837695;

			// aapt resource value: 0x7f020103
			public const int shirt = 2130837763;

			// aapt resource value: 0x7f0200d4
			public const int soccer_player_icon = 2130837716;

			// aapt resource value: 0x7f0200c0
			public const int splash = 2130837696;

			// aapt resource value: 0x7f020104
			public const int sunny = 2130837764;

			// aapt resource value: 0x7f0200c1
			public const int toolbar_football_logo = 2130837697;

			// aapt resource value: 0x7f0200c2
			public const int toolbar_hockey_logo = 2130837698;

			// aapt resource value: 0x7f0200c3
			public const int weather1 = 2130837699;

			// aapt resource value: 0x7f0200c4
			public const int weather2 = 2130837700;

			// aapt resource value: 0x7f0200c5
			public const int weather3 = 2130837701;

			// aapt resource value: 0x7f0200c6
			public const int weather4 = 2130837702;

			// aapt resource value: 0x7f0200c7
			public const int weather5 = 2130837703;

			// aapt resource value: 0x7f0200c8
			public const int weather6 = 2130837704;

			// aapt resource value: 0x7f0200c9
			public const int weather7 = 2130837705;

			// aapt resource value: 0x7f020105
			public const int weathermclr = 2130837765;

			// aapt resource value: 0x7f020106
			public const int weatherplvc_1 = 2130837766;

			// aapt resource value: 0x7f020107
			public const int weatherprsm = 2130837767;

			// aapt resource value: 0x7f020108
			public const int weatherrw = 2130837768;

			// aapt resource value: 0x7f020109
			public const int wheatherlsd = 2130837769;

			// aapt resource value: 0x7f02010a
			public const int wheatherwnd_1 = 2130837770;

			// aapt resource value: 0x7f0200ca
			public const int widget_feedback1 = 2130837706;

			// aapt resource value: 0x7f0200cb
			public const int widget_feedback2 = 2130837707;

			// aapt resource value: 0x7f0200cc
			public const int widget_feedback3 = 2130837708;

			// aapt resource value: 0x7f02010b
			public const int widget_next_match_rugby = 2130837771;

			// aapt resource value: 0x7f02010c
			public const int widget_next_match_soccer = 2130837772;

			// aapt resource value: 0x7f02010d
			public const int widget_previous_match_rugby = 2130837773;

			// aapt resource value: 0x7f02010e
			public const int widget_previous_match_soccer = 2130837774;

			// aapt resource value: 0x7f0200cd
			public const int widgetnext_football = 2130837709;

			// aapt resource value: 0x7f0200ce
			public const int widgetnext_hockey = 2130837710;

			// aapt resource value: 0x7f0200cf
			public const int widgetprevious_football = 2130837711;

			// aapt resource value: 0x7f0200d0
			public const int widgetprevious_hockey = 2130837712;

			// aapt resource value: 0x7f0200d1
			public const int notification_template_icon_bg = 2130837713;

			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource integers.</summary>
		public partial class Integer {
			
			// aapt resource value: 0x7f090000
			public const int google_play_services_version = 2131296256;

			// aapt resource value: 0x7f090001
			public const int design_snackbar_text_max_lines = 2131296257;

			// aapt resource value: 0x7f090002
			public const int abc_max_action_buttons = 2131296258;

			// aapt resource value: 0x7f090003
			public const int abc_config_activityDefaultDur = 2131296259;

			// aapt resource value: 0x7f090004
			public const int abc_config_activityShortDur = 2131296260;

			// aapt resource value: 0x7f090005
			public const int cancel_button_image_alpha = 2131296261;

			// aapt resource value: 0x7f090006
			public const int status_bar_notification_info_maxnum = 2131296262;

			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource layouts.</summary>
		public partial class Layout {
			
			// aapt resource value: 0x7f030083
			public const int CardStatisticsView = 2130903171;

			// aapt resource value: 0x7f030084
			public const int DashboardView = 2130903172;

			// aapt resource value: 0x7f030082
			public const int FirstRunStep1View = 2130903170;

			// aapt resource value: 0x7f030085
			public const int FirstRunStep2View = 2130903173;

			// aapt resource value: 0x7f030086
			public const int FirstRunStep3View = 2130903174;

			// aapt resource value: 0x7f030087
			public const int FirstRunStep4View = 2130903175;

			// aapt resource value: 0x7f030088
			public const int MatchActionView = 2130903176;

			// aapt resource value: 0x7f030089
			public const int MatchFragment = 2130903177;

			// aapt resource value: 0x7f03008a
			public const int MatchTypeView = 2130903178;

			// aapt resource value: 0x7f03008b
			public const int MatchTypeViewTablet = 2130903179;

			// aapt resource value: 0x7f03008c
			public const int MatchView = 2130903180;

			// aapt resource value: 0x7f03008d
			public const int MatchesNewSplitView = 2130903181;

			// aapt resource value: 0x7f03008e
			public const int MatchesNewView = 2130903182;

			// aapt resource value: 0x7f03008f
			public const int MatchesOldView = 2130903183;

			// aapt resource value: 0x7f030090
			public const int MatchesView = 2130903184;

			// aapt resource value: 0x7f030091
			public const int NextMatchWidgetFragment = 2130903185;

			// aapt resource value: 0x7f030092
			public const int OpponentView = 2130903186;

			// aapt resource value: 0x7f030093
			public const int OpponentsView = 2130903187;

			// aapt resource value: 0x7f030094
			public const int PlayMatchInputView = 2130903188;

			// aapt resource value: 0x7f030095
			public const int PlayMatchNotesView = 2130903189;

			// aapt resource value: 0x7f030096
			public const int PlayMatchNotesViewTablet = 2130903190;

			// aapt resource value: 0x7f030097
			public const int PlayMatchTacticsView = 2130903191;

			// aapt resource value: 0x7f030098
			public const int PreviousMatchWidgetFragment = 2130903192;

			// aapt resource value: 0x7f030099
			public const int Settings_Details = 2130903193;

			// aapt resource value: 0x7f030081
			public const int SplashScreen = 2130903169;

			// aapt resource value: 0x7f03009a
			public const int StatisticsDetailsView_Bar = 2130903194;

			// aapt resource value: 0x7f03009b
			public const int StatisticsDetailsView_Pie = 2130903195;

			// aapt resource value: 0x7f03009c
			public const int StatisticsView = 2130903196;

			// aapt resource value: 0x7f03009d
			public const int StatisticsWidgetFragment = 2130903197;

			// aapt resource value: 0x7f03009e
			public const int TeamMainView = 2130903198;

			// aapt resource value: 0x7f03009f
			public const int TeamView = 2130903199;

			// aapt resource value: 0x7f0300a0
			public const int View_Match_PlayerStatus = 2130903200;

			// aapt resource value: 0x7f0300a1
			public const int View_Match_Player_List = 2130903201;

			// aapt resource value: 0x7f0300a2
			public const int View_Match_Preparation = 2130903202;

			// aapt resource value: 0x7f0300a3
			public const int View_Match_SelectFormation = 2130903203;

			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;

			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;

			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;

			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;

			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;

			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;

			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;

			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;

			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;

			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_material = 2130903049;

			// aapt resource value: 0x7f03000a
			public const int abc_dialog_title_material = 2130903050;

			// aapt resource value: 0x7f03000b
			public const int abc_expanded_menu_layout = 2130903051;

			// aapt resource value: 0x7f03000c
			public const int abc_list_menu_item_checkbox = 2130903052;

			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_icon = 2130903053;

			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_layout = 2130903054;

			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_radio = 2130903055;

			// aapt resource value: 0x7f030010
			public const int abc_popup_menu_item_layout = 2130903056;

			// aapt resource value: 0x7f030011
			public const int abc_screen_content_include = 2130903057;

			// aapt resource value: 0x7f030012
			public const int abc_screen_simple = 2130903058;

			// aapt resource value: 0x7f030013
			public const int abc_screen_simple_overlay_action_mode = 2130903059;

			// aapt resource value: 0x7f030014
			public const int abc_screen_toolbar = 2130903060;

			// aapt resource value: 0x7f030015
			public const int abc_search_dropdown_item_icons_2line = 2130903061;

			// aapt resource value: 0x7f030016
			public const int abc_search_view = 2130903062;

			// aapt resource value: 0x7f030017
			public const int abc_select_dialog_material = 2130903063;

			// aapt resource value: 0x7f030018
			public const int DashBoardView_Universal = 2130903064;

			// aapt resource value: 0x7f030019
			public const int design_layout_snackbar = 2130903065;

			// aapt resource value: 0x7f03001a
			public const int design_layout_snackbar_include = 2130903066;

			// aapt resource value: 0x7f03001b
			public const int design_layout_tab_icon = 2130903067;

			// aapt resource value: 0x7f03001c
			public const int design_layout_tab_text = 2130903068;

			// aapt resource value: 0x7f03001d
			public const int design_navigation_item = 2130903069;

			// aapt resource value: 0x7f03001e
			public const int design_navigation_item_header = 2130903070;

			// aapt resource value: 0x7f03001f
			public const int design_navigation_item_separator = 2130903071;

			// aapt resource value: 0x7f030020
			public const int design_navigation_item_subheader = 2130903072;

			// aapt resource value: 0x7f030021
			public const int design_navigation_menu = 2130903073;

			// aapt resource value: 0x7f030022
			public const int FeedbackView = 2130903074;

			// aapt resource value: 0x7f030023
			public const int FirstRunStep1 = 2130903075;

			// aapt resource value: 0x7f030024
			public const int FirstRunStep2 = 2130903076;

			// aapt resource value: 0x7f030025
			public const int FirstRunStep3 = 2130903077;

			// aapt resource value: 0x7f030026
			public const int FirstRunStep4 = 2130903078;

			// aapt resource value: 0x7f030027
			public const int Item_Card = 2130903079;

			// aapt resource value: 0x7f030028
			public const int Item_CardStatistic = 2130903080;

			// aapt resource value: 0x7f030029
			public const int Item_Formation = 2130903081;

			// aapt resource value: 0x7f03002a
			public const int Item_Goal = 2130903082;

			// aapt resource value: 0x7f03002b
			public const int Item_Match_Phone = 2130903083;

			// aapt resource value: 0x7f03002c
			public const int Item_Match_Tablet = 2130903084;

			// aapt resource value: 0x7f03002d
			public const int Item_MatchEvent = 2130903085;

			// aapt resource value: 0x7f03002e
			public const int Item_MatchEventLarge = 2130903086;

			// aapt resource value: 0x7f03002f
			public const int Item_Note = 2130903087;

			// aapt resource value: 0x7f030030
			public const int Item_NoteLarge = 2130903088;

			// aapt resource value: 0x7f030031
			public const int Item_Opponent_Phone = 2130903089;

			// aapt resource value: 0x7f030032
			public const int Item_Opponent_Tablet = 2130903090;

			// aapt resource value: 0x7f030033
			public const int Item_Player = 2130903091;

			// aapt resource value: 0x7f030034
			public const int Item_PlayerCard = 2130903092;

			// aapt resource value: 0x7f030035
			public const int Item_PlayersList = 2130903093;

			// aapt resource value: 0x7f030036
			public const int Item_PlayerStatus = 2130903094;

			// aapt resource value: 0x7f030037
			public const int Item_Radio = 2130903095;

			// aapt resource value: 0x7f030038
			public const int Item_Spinner = 2130903096;

			// aapt resource value: 0x7f030039
			public const int Item_SpinnerDropDown = 2130903097;

			// aapt resource value: 0x7f0300a4
			public const int feedback = 2130903204;

			// aapt resource value: 0x7f0300a5
			public const int feedbackWidget = 2130903205;

			// aapt resource value: 0x7f0300a6
			public const int fragment_match_lineup_splash = 2130903206;

			// aapt resource value: 0x7f03003a
			public const int item_sub = 2130903098;

			// aapt resource value: 0x7f03003b
			public const int Item_TopScorer = 2130903099;

			// aapt resource value: 0x7f03003c
			public const int Item_TopScorerWidget = 2130903100;

			// aapt resource value: 0x7f03003d
			public const int Item_Type = 2130903101;

			// aapt resource value: 0x7f03003e
			public const int loading = 2130903102;

			// aapt resource value: 0x7f03003f
			public const int loadingimage = 2130903103;

			// aapt resource value: 0x7f030040
			public const int loadingprogress = 2130903104;

			// aapt resource value: 0x7f030041
			public const int MainView = 2130903105;

			// aapt resource value: 0x7f030042
			public const int MatchActionView_Universal = 2130903106;

			// aapt resource value: 0x7f030043
			public const int MatchesNew_Phone = 2130903107;

			// aapt resource value: 0x7f030044
			public const int MatchesNew_Tablet = 2130903108;

			// aapt resource value: 0x7f030045
			public const int MatchesOld_Phone = 2130903109;

			// aapt resource value: 0x7f030046
			public const int MatchesOld_Tablet = 2130903110;

			// aapt resource value: 0x7f030047
			public const int MatchesView_Universal = 2130903111;

			// aapt resource value: 0x7f030048
			public const int MatchPlayersListView_Universal = 2130903112;

			// aapt resource value: 0x7f030049
			public const int MatchPlayerStatusView_Universal = 2130903113;

			// aapt resource value: 0x7f03004a
			public const int MatchPlayInputCard = 2130903114;

			// aapt resource value: 0x7f03004b
			public const int MatchPlayInputGoal = 2130903115;

			// aapt resource value: 0x7f03004c
			public const int MatchPlayInputLeftBarView = 2130903116;

			// aapt resource value: 0x7f03004d
			public const int MatchPlayInputRightBarView = 2130903117;

			// aapt resource value: 0x7f03004e
			public const int MatchPlayInputView = 2130903118;

			// aapt resource value: 0x7f03004f
			public const int MatchPlayNotesView_Phone = 2130903119;

			// aapt resource value: 0x7f030050
			public const int MatchPlayNotesView_Tablet = 2130903120;

			// aapt resource value: 0x7f030051
			public const int MatchPlayTacticsView_Universal = 2130903121;

			// aapt resource value: 0x7f030052
			public const int MatchPreparationView_Universal = 2130903122;

			// aapt resource value: 0x7f030053
			public const int MatchSelectFormationView_Universal = 2130903123;

			// aapt resource value: 0x7f030054
			public const int MatchType_Phone = 2130903124;

			// aapt resource value: 0x7f030055
			public const int MatchType_Tablet = 2130903125;

			// aapt resource value: 0x7f030056
			public const int MatchView_Universal = 2130903126;

			// aapt resource value: 0x7f030057
			public const int menu_main = 2130903127;

			// aapt resource value: 0x7f030058
			public const int mr_media_route_chooser_dialog = 2130903128;

			// aapt resource value: 0x7f030059
			public const int mr_media_route_controller_material_dialog_b = 2130903129;

			// aapt resource value: 0x7f03005a
			public const int mr_media_route_list_item = 2130903130;

			// aapt resource value: 0x7f03005b
			public const int notification_media_action = 2130903131;

			// aapt resource value: 0x7f03005c
			public const int notification_media_cancel_action = 2130903132;

			// aapt resource value: 0x7f03005d
			public const int notification_template_big_media = 2130903133;

			// aapt resource value: 0x7f03005e
			public const int notification_template_big_media_narrow = 2130903134;

			// aapt resource value: 0x7f03005f
			public const int notification_template_lines = 2130903135;

			// aapt resource value: 0x7f030060
			public const int notification_template_media = 2130903136;

			// aapt resource value: 0x7f030061
			public const int notification_template_part_chronometer = 2130903137;

			// aapt resource value: 0x7f030062
			public const int notification_template_part_time = 2130903138;

			// aapt resource value: 0x7f030063
			public const int OpponentsView_Phone = 2130903139;

			// aapt resource value: 0x7f030064
			public const int OpponentsView_Tablet = 2130903140;

			// aapt resource value: 0x7f030065
			public const int OpponentView_Universal = 2130903141;

			// aapt resource value: 0x7f030066
			public const int PlayedMatchEventsView = 2130903142;

			// aapt resource value: 0x7f030067
			public const int PlayedMatchNotesView = 2130903143;

			// aapt resource value: 0x7f030068
			public const int PlayedMatchSummaryView = 2130903144;

			// aapt resource value: 0x7f030069
			public const int PlayedMatchView = 2130903145;

			// aapt resource value: 0x7f03006a
			public const int PlayerFragment = 2130903146;

			// aapt resource value: 0x7f03006b
			public const int PlayMatchView = 2130903147;

			// aapt resource value: 0x7f03006c
			public const int select_dialog_item_material = 2130903148;

			// aapt resource value: 0x7f03006d
			public const int select_dialog_multichoice_material = 2130903149;

			// aapt resource value: 0x7f03006e
			public const int select_dialog_singlechoice_material = 2130903150;

			// aapt resource value: 0x7f03006f
			public const int SettingsDetailFragment = 2130903151;

			// aapt resource value: 0x7f030070
			public const int SettingsMainFragment = 2130903152;

			// aapt resource value: 0x7f030071
			public const int SettingsView_Universal = 2130903153;

			// aapt resource value: 0x7f030072
			public const int Splashscreen = 2130903154;

			// aapt resource value: 0x7f030073
			public const int StatisticsView_Cards = 2130903155;

			// aapt resource value: 0x7f030074
			public const int StatisticsView_Details = 2130903156;

			// aapt resource value: 0x7f030075
			public const int StatisticsView_DetailsNoScroll = 2130903157;

			// aapt resource value: 0x7f030076
			public const int StatisticsView_Universal = 2130903158;

			// aapt resource value: 0x7f0300a7
			public const int settings = 2130903207;

			// aapt resource value: 0x7f0300a8
			public const int settings_main = 2130903208;

			// aapt resource value: 0x7f030077
			public const int support_simple_spinner_dropdown_item = 2130903159;

			// aapt resource value: 0x7f030078
			public const int TeamMainFragment = 2130903160;

			// aapt resource value: 0x7f030079
			public const int TeamView_Universal = 2130903161;

			// aapt resource value: 0x7f03007a
			public const int TopScorersView = 2130903162;

			// aapt resource value: 0x7f03007b
			public const int Widget_Feedback = 2130903163;

			// aapt resource value: 0x7f03007c
			public const int Widget_MatchLineUp = 2130903164;

			// aapt resource value: 0x7f03007d
			public const int Widget_NextMatch = 2130903165;

			// aapt resource value: 0x7f03007e
			public const int Widget_PreviousMatch = 2130903166;

			// aapt resource value: 0x7f03007f
			public const int Widget_Statistics = 2130903167;

			// aapt resource value: 0x7f030080
			public const int Widget_TopScorers = 2130903168;

			// aapt resource value: 0x7f0300a9
			public const int topScorersWidget = 2130903209;

			// aapt resource value: 0x7f0300aa
			public const int topscorers = 2130903210;

			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource menus.</summary>
		public partial class Menu {
			
			// aapt resource value: 0x7f0d0000
			public const int toolbar_menu = 2131558400;

			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource raws.</summary>
		public partial class Raw {
			
			// aapt resource value: 0x7f050000
			public const int gtm_analytics = 2131034112;

			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		/// <summary>Auto-generated class that represents a set of resource styles.</summary>
		public partial class Style {
			
			// aapt resource value: 0x7f060145
			public const int Theme_Splash = 2131099973;

			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
