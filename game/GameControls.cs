/*
 * Runs the player side of a mission-based city game. It handles getting into and out of each
 * vehicle, routes touch-stick and button input, switches cameras and on-screen controls, and
 * selects weapons. It also stages cutscene dialogues, handles death and restart, and keeps a saved
 * mission counter. The same component sits on more than one scene object and branches on
 * gameObject.name: the PlayerMain instance owns animation, weapons and missions, while the
 * ControlsGame instance owns the drive joysticks and passes their input to the active vehicle,
 * boat or helicopter. Instances talk through SendMessage and each keeps its own copy of every
 * field. Boarding runs from trigger registration (onInteractEnter), through the enter button and
 * an onActivate method, to an onEnter method that parents the player to a seat object. Leaving
 * runs an onExit method and then a coroutine that hands control back and lets SwitchToPlayerMode
 * schedule the vehicle's respawn on a per-vehicle timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Unity's SendMessage finds private methods by name, so most handlers here are private yet are
/// reached as strings from other objects and from this class's own player.SendMessage calls.
/// Renaming any of them breaks those lookups without a compile error.
/// </summary>
public class GameControls : MonoBehaviour
{
	/// <summary>
	/// Receives vehicle-level messages by name: changeVehicle when a door coroutine finishes,
	/// DisableVehicle on exit, SwitchToPlayerMode from the exit coroutines, SetVehicleKinematic
	/// from OutOfVehicle and RespawnVehicle from the respawn timers.
	/// </summary>
	public GameObject GlobalControl;
	/// <summary>
	/// Parent of the city blocks. A block child may hold a child named Vehicles, whose own children
	/// receive onResumePlayer once the player is back on foot. Block5 also holds the Dynamics, Boat
	/// and BoatTrigger path that the boat-trigger methods switch on and off.
	/// </summary>
	public GameObject TrafficAndPeds;
	/// <summary>
	/// Holds the drivable vehicles and the story characters, which are looked up by child name:
	/// Idle Car, Bike, Quad Bike, BikeCross, BikeScooter, Van, TruckB, Bus, IceCreamVan, Boat,
	/// Helicopter, Gangster1, Gangster2, HoodP, Boss and Charlie. Start deactivates every child,
	/// and later code reactivates them one name at a time, so renaming a child in the scene means
	/// it is no longer found.
	/// </summary>
	public GameObject VehicleControl;
	/// <summary>
	/// Cameras swapped by the transitions: PlayerCam on foot, CutsceneCamera during dialogues and
	/// HelliCam in the helicopter. DrivingCam and TruckCam both serve ground vehicles, and inTruck
	/// decides which of the two receives the right drive stick.
	/// </summary>
	public GameObject DrivingCam,CutsceneCamera,TruckCam,PlayerCam,HelliCam;
	/// <summary>
	/// Turned on only by onEnterBoat1 and turned off by onExitBoat1.
	/// </summary>
	public GameObject BoatCam;
	/// <summary>
	/// Rotating siren light. Update spins it around its local Y axis while SirenOn is true, and its
	/// children are shown and hidden as the lights themselves.
	/// </summary>
	public GameObject reflektor;
	/// <summary>
	/// Active only while the boat is in use. It is switched on when the boat trigger is used and
	/// switched off on the boat exit button and in DroppedOffBoat.
	/// </summary>
	public GameObject WaterCollBounds;
	/// <summary>
	/// Splash effect that onEnterWater and onLeaveWater toggle, but only on the PlayerMain
	/// instance.
	/// </summary>
	public GameObject SurfaceSplash;
	public GameObject MiniMap;
	/// <summary>
	/// Siren yaw in degrees. Update adds to it every frame while the siren runs and never resets
	/// it; the value is fed straight into localEulerAngles.
	/// </summary>
	private float angle = 0;
	/// <summary>
	/// The VehicleControl child currently driven, or null on foot and in the boat or helicopter.
	/// onSetCurrentVehicle sets it and SwitchToPlayerMode clears it. Boost, brake, flip and
	/// left-stick messages go to it, and its scene name picks the exit routine on the exit button.
	/// </summary>
	private GameObject currentVehicle;
	/// <summary>
	/// Door of the Idle Car, played with DoorOpen on entry and exit and with DoorClose by the
	/// CloseCarDoor and OutOfCar coroutines.
	/// </summary>
	public GameObject car1Door;
	/// <summary>
	/// Door opened by the bus, truck and van entries; OutOfVan plays its DoorClose clip.
	/// </summary>
	public GameObject VanDoor;
	/// <summary>
	/// The on-foot character. Entry disables its CharacterController components, plus its renderers
	/// for the enclosed vehicles, and parents it under a seat object; exit undoes both. Its
	/// animation component plays the enter, exit, idle, walk, run and driving clips.
	/// </summary>
	public GameObject player;
	/// <summary>
	/// Seat anchors, one per vehicle. Entry puts the player 1 unit below the anchor, facing against
	/// the anchor's forward axis. Exit drops the player at a per-vehicle offset along world X and
	/// downward from the anchor.
	/// </summary>
	public GameObject playerCarParent;
	public GameObject playerBikeParent;
	public GameObject VanParent;
	public GameObject TruckBParent;
	public GameObject BusParent;
	public GameObject IceCreamVanParent;
	public GameObject playerQuadParent;
	public GameObject CrossBikeParent;
	public GameObject ScooterBikeParent;
	public GameObject HellicopterParent;
	/// <summary>
	/// The helicopter and boat controllers that receive enable, disable, joystick and Respawn
	/// messages directly, without going through GlobalControl.
	/// </summary>
	public GameObject Helicopter;
	public GameObject BoatParent;
	public GameObject Boat;
	/// <summary>
	/// True while a ground vehicle is in use. The exit coroutines clear it, not the exit methods
	/// themselves. The boat and helicopter entries keep it false, so left-stick input goes to Boat
	/// or Helicopter rather than to currentVehicle.
	/// </summary>
	private bool inVehicle = false;
	/// <summary>
	/// Set by onEnterHelicopter and onEnterBoat1 and cleared when their exits finish. While set,
	/// both drive sticks are passed to the matching controller.
	/// </summary>
	private bool inHelicopter = false;
	private bool inBoat = false;
	/// <summary>
	/// Set by the bus and truck entries. While true, the right drive stick steers TruckCam instead
	/// of DrivingCam.
	/// </summary>
	private bool inTruck = false;
	/// <summary>
	/// Set by onEnterWater and cleared by onLeaveWater. While true, every player-stick move or
	/// release plays the swim clip instead of walking, running or idling.
	/// </summary>
	private bool bSwimming = false;
	/// <summary>
	/// On-screen buttons shown by OnShowDrivingControls and hidden by OnHideDrivingControls.
	/// EnterVehicleButton also appears when onInteractEnter registers a trigger while the player is
	/// on foot.
	/// </summary>
	public GameObject EnterVehicleButton;
	public GameObject ExitVehicleButton;
	public GameObject ShootButton;
	public GameObject BoostButton;
	public GameObject FlipButton;
	public GameObject BreakButton;
	public GameObject HornButton;
	public GameObject SirenButton;
	/// <summary>
	/// Lit by On_JoystickMove only for the vehicles named Idle Car (left and right lights) and
	/// Bike. Start switches them off.
	/// </summary>
	public GameObject BreakLightL,BreakLightR,BreakLightBike;
	/// <summary>
	/// Blob shadow. Its renderer is disabled while driving and on death, and OnShowPlayerControls
	/// turns it back on.
	/// </summary>
	public GameObject pShadow;
	/// <summary>
	/// Overlay UI for the death, pause, mission-passed, drop-off and end states. hideWeapons clears
	/// most of them in one call.
	/// </summary>
	public GameObject RetryButton;
	public GameObject QuitButton;
	public GameObject FailedText;
	public GameObject MissionPassed;
	public GameObject DropOffText;
	public GameObject EndText;
	/// <summary>
	/// Key for the vehicle in use: Car1, MotorCycle, QuadBike, BikeCross, BikeScooter, Van, TruckB,
	/// Bus, IceCreamVan, Boat or Helicopter. The respawn timers, their cancellation and
	/// onSetCurrentLocation all switch on it. It is empty on foot, and SwitchToPlayerMode empties
	/// it after scheduling the respawn.
	/// </summary>
	private string cVehicle = string.Empty;
	/// <summary>
	/// Name of the trigger the player is standing in. onInteractEnter fills it only while it is
	/// empty, and the enter button reads it to choose which vehicle to board.
	/// </summary>
	private string CurrentTriggerName = string.Empty;
	/// <summary>
	/// Last block name reported to onSetCurrentLocation. The onDeActivate methods re-show a
	/// vehicle's parked copy straight away only when the player is in that vehicle's block.
	/// </summary>
	private string CurrentLocation = string.Empty;
	/// <summary>
	/// True while a trigger is registered. The enter button acts only when it is true and the exit
	/// button only when it is false. Every show and hide of the controls resets it to false.
	/// </summary>
	private bool canInteract = false;
	/// <summary>
	/// Set when the siren button turns the lights on, and cleared by that button or by any
	/// ground-vehicle exit. It gates the rotation in Update.
	/// </summary>
	private bool SirenOn = false;
	/// <summary>
	/// Set true when boarding any ground vehicle and false just before OutOfVehicle starts.
	/// OutOfVehicle reads it after its 10-second wait and skips SetVehicleKinematic if the player
	/// has boarded again in the meantime.
	/// </summary>
	private bool cancelKinematic = false;
	/// <summary>
	/// Each of these objects stands in a block while its vehicle is not being driven. Boarding
	/// hides it; the onDeActivate methods and onSetCurrentLocation show it again depending on the
	/// block and cVehicle.
	/// </summary>
	public GameObject IceCreamVanT;
	public GameObject VanT;
	public GameObject TruckBT;
	public GameObject BusT;
	public GameObject car1T;
	public GameObject motorCycleT;
	public GameObject quadBikeT;
	public GameObject BikeCrossT;
	public GameObject BikeScooterT;
	public GameObject HellicopterT;
	public GameObject BoatT;
	/// <summary>
	/// One timer handle per vehicle key. A pending respawn for that vehicle can then be cancelled
	/// without touching the others, for example when the player gets back into the van before its
	/// timer fires.
	/// </summary>
	vp_Timer.Handle IceCreamVan = new vp_Timer.Handle();
	vp_Timer.Handle Bus = new vp_Timer.Handle();
	vp_Timer.Handle TruckB = new vp_Timer.Handle();
	vp_Timer.Handle Van = new vp_Timer.Handle();
	vp_Timer.Handle Car1 = new vp_Timer.Handle();
	vp_Timer.Handle MotorCycle = new vp_Timer.Handle();
	vp_Timer.Handle QuadBike = new vp_Timer.Handle();
	vp_Timer.Handle BikeCross = new vp_Timer.Handle();
	vp_Timer.Handle BikeScooter = new vp_Timer.Handle();
	vp_Timer.Handle TBoat = new vp_Timer.Handle();
	vp_Timer.Handle THelicopter = new vp_Timer.Handle();
	private string CurrentMissionName = "m1";
	// 1 intro
	// 2 m1
	// 3 m2
	// 4 m3
	// 5 m4
	// 6 m5
	// 7 m6
	// 8 m7
	// 9 m8
	// 10 m9
	// 11 m9_demo1
	// 12 m9_complete
	private int missionNumber = 1;
	/// <summary>
	/// While true, OnShowPlayerControls does nothing, and the pause and resume handlers leave the
	/// UI alone. Set by every cutscene and by OnSetPlayDialogue(1); cleared only by
	/// OnSetPlayDialogue with any other value.
	/// </summary>
	private bool PlayingDialogue = false;
	/// <summary>
	/// Chosen in Start for PlayerMain: false only for a saved missionNumber of 1 outside free roam,
	/// in which case the Intro dialogue plays with the cutscene camera.
	/// </summary>
	private bool SkipIntro;
	/// <summary>
	/// Weapon objects, each with a WeaponLauncher component and a renderer. Indices 0, 1, 2, 3 and
	/// 6 are read directly, so the array needs at least 7 entries for the show and hide methods.
	/// The select handlers map 0 to the minigun, 1 to the rocket, 2 to the M79, 3 to the mini
	/// rocket and 6 to the shotgun.
	/// </summary>
	public GameObject[] WeaponLists;
	/// <summary>
	/// Receives playDialogue with a string key chosen from the mission number and the trigger.
	/// </summary>
	public GameObject DialogueManager;
	/// <summary>
	/// Parent of the mission markers. Its children are hidden or shown as a group and are sent
	/// OnInVehicle true or false when the player boards or leaves a vehicle.
	/// </summary>
	public GameObject MissionMarkers;
	/// <summary>
	/// Index into WeaponLists fired by LaunchWeapon. It is reset to 0 whenever weapons are hidden
	/// or disabled.
	/// </summary>
	public int CurrentWeapon = 0;
	/// <summary>
	/// Set by the weapon select handlers. It gates the shoot button and chooses the weapon walk,
	/// run and idle clips over the plain ones.
	/// </summary>
	private bool weaponEquipped = false;
	/// <summary>
	/// Set between onReloadWeapon and onReloaded. While set, the run and stick-release branches
	/// fall back to the plain clips so they do not play the weapon ones.
	/// </summary>
	private bool reloading = false;
	public GameObject WeaponBar;
	public GameObject StatusBar;
	public GameObject MenuButton;
	public GameObject ResumeButton;
	public GameObject PausedText;
	/// <summary>
	/// Story markers shown and hidden by the Start*Mission, DroppedOff*, OnSetMission and Start
	/// code, either through active or through their renderer.
	/// </summary>
	public GameObject MissionMarkerGangster1;
	public GameObject MissionMarkerGangster2;
	public GameObject MissionMarkerBigTruck;
	public GameObject TruckMarker;
	public GameObject VanMarker;
	public GameObject MissionMarkerVan;
	public GameObject HelicopterMarker;
	public GameObject MissionMarkerHelli;
	public GameObject BoatMarker;
	public GameObject MissionMarkerBoat;
	public GameObject MissionMarkerInformant;
	public GameObject Charlie;
	public GameObject MissionMarkerCharlie;
	/// <summary>
	/// Full-screen cover. Opacity 255 with the object active hides the scene (on death reset and
	/// the end screen); Opacity 0 and inactive clears it.
	/// </summary>
	public dfSlicedSprite fadeScreen;
	/// <summary>
	/// Scratch reference used by the despawn methods for the object being returned to the spawn
	/// manager; it is set back to null after each call.
	/// </summary>
	FastSpawnObject thisSpawnObject;
	/// <summary>
	/// Seconds between leaving a vehicle and its respawn timer firing.
	/// </summary>
	private float respawnDelay = 5.0f;
	/// <summary>
	/// True when the loaded scene is CityFreeRoam. It forces the intro to be skipped and the
	/// FreeRoam dialogue key to be used.
	/// </summary>
	private bool FreeRoamMode;
	/// <summary>
	/// Fetched in Start for PlayerMain and again in ShowMissionPassedScreen, where health is set
	/// back to 100.
	/// </summary>
	UnitHealth unitHealth;
	/// <summary>
	/// Set by the matching Start*Mission method and cleared by the matching DroppedOff* method.
	/// While set, OnShowDrivingControls shows the drop-off text for 10 seconds when the mission
	/// vehicle is boarded.
	/// </summary>
	bool onTruckMission;
	bool onVanMission;
	bool onHelicopterMission;
	bool onBoatMission;
	/// <summary>
	/// Start first resets shared UI and vehicles for whichever instance runs it. For PlayerMain it
	/// then loads the saved mission, restores the story state for that mission and plays either the
	/// Intro or a skip or free-roam dialogue.
	/// </summary>
	void Start()
	{
		string LevelName = Application.loadedLevelName;
		if (LevelName == "CityFreeRoam") {
			FreeRoamMode = true;
		} else {
			FreeRoamMode = false;
		}
		// Destroys a UIMenu object if one is still in the scene when gameplay starts.
		GameObject uiMenu = GameObject.Find("UIMenu");
		if (uiMenu != null) {
			Destroy(uiMenu);
		}
		// The Idle Car's parked copy starts hidden here; onSetCurrentLocation shows it once the
		// player is reported in Block1.
		if(car1T != null)
			car1T.active = false;
		if(WaterCollBounds != null)
			WaterCollBounds.active = false;
		if(SurfaceSplash != null)
			SurfaceSplash.active = false;
		if (BreakLightL != null)
			BreakLightL.renderer.enabled = false;
		
		if (BreakLightR != null)
			BreakLightR.renderer.enabled = false;
		
		if (BreakLightBike != null)
			BreakLightBike.renderer.enabled = false;
		angle = 0;
		// Also clears CurrentTriggerName and canInteract and hides the drive joysticks under this
		// object.
		OnHideDrivingControls();
		inVehicle = false;
		// Only the ControlsGame instance initialises the boat and hides the drop-off text, so this
		// happens once even though several instances run Start.
		if(this.gameObject.name == "ControlsGame"){
			if(Boat != null)
				Boat.SendMessage("initBoat");
			if(DropOffText != null)
				DropOffText.active = false;
		}
		// Every vehicle and story character under VehicleControl starts inactive; the rest of
		// Start, the mission methods and the entry methods turn on the ones needed, by name.
		foreach(Transform t in VehicleControl.transform){
			if(t != null)
				t.active = false;
		}
		// Mission state is loaded only on the PlayerMain instance; other instances keep the
		// default missionNumber of 1.
		if (this.gameObject.name == "PlayerMain" && inVehicle == false) {
			missionNumber = Load.LoadInt ("missionData");
			unitHealth = (UnitHealth)this.gameObject.GetComponent(typeof(UnitHealth));
			disableWeapons ();
			animation.Play("IdleC");
			// The spawn manager may be absent, in which case enemies and pickups are not loaded.
			if (MySpawnManager.SharedInstance != null) {
				MySpawnManager.SharedInstance.LoadEnemiesAndPickups();
			}

		}
		// Markers are hidden through their renderers, not deactivated, so they keep running;
		// OnSetPlayDialogue re-enables both active and renderer when a dialogue ends.
		foreach(Transform t in MissionMarkers.transform){
			t.renderer.enabled = false;
		}
		if(fadeScreen != null){
			fadeScreen.Opacity = 0f;
			fadeScreen.active = false;
		}
		if(EndText != null)
			EndText.active = false;

		// Puts the player at a fixed start point. The Boss cutscene and onResetPlayer use the same
		// X and Z.
		if (player != null) {
			Vector3 playerPos = new Vector3();
			playerPos.x = 27.64991f;
			playerPos.y = 3.26422f;
			playerPos.z = -18.93952f;
			player.transform.position = playerPos;
		}
		if (!AudioController.IsPlaying ("city_amb")) {
			AudioController.Play ("city_amb");
		}
		bSwimming = false;
		if (this.gameObject.name == "PlayerMain" && inVehicle == false) {
			// Example: a save holding 1 in the story scene plays the Intro; a save holding 1 in
			// CityFreeRoam, or any other number in either scene, takes the skip path.
			if (missionNumber == 1 && FreeRoamMode == false) {
				SkipIntro = false;
			} else {
				SkipIntro = true;
			}
			if (SkipIntro) {
				// Missions 4 to 8 and 10 resume at the Gangster2 meeting point, so its marker and
				// character are turned back on. Example: a save of 6 opens with Gangster2 visible
				// and the SkipIntro dialogue.
				if (missionNumber == 4 || missionNumber == 5 || missionNumber == 6 || missionNumber == 7 || missionNumber == 8|| missionNumber == 10) {
					MissionMarkerGangster2.active = true;
					foreach(Transform t in VehicleControl.transform){
						if(t && t.name == "Gangster2")
							t.active = true;
					}
				}
				// From mission 10 on, the informant marker and the HoodP character stay hidden.
				if(missionNumber == 10 || missionNumber == 11){
					if(MissionMarkerInformant != null)
						MissionMarkerInformant.active = false;
					foreach(Transform t in VehicleControl.transform){
						if(t && t.name == "HoodP")
							t.active = false;
					}
				}
				// Mission 11 shows Charlie in place of Gangster2, the same state
				// StartArrestMission sets.
				if(missionNumber == 11){
					MissionMarkerGangster2.active = false;
					foreach(Transform t in VehicleControl.transform){
						if(t && t.name == "Gangster2")
							t.active = false;
					}
					if(MissionMarkerCharlie != null)
						MissionMarkerCharlie.active = true;
					foreach(Transform t in VehicleControl.transform){
						if(t && t.name == "Charlie")
							t.active = true;
					}
				}
				// Markers stay hidden until the dialogue ends. The minimap is also off and the
				// weapons are hidden on the player object.
				foreach(Transform t in MissionMarkers.transform){
					t.renderer.enabled = false;
				}
				MiniMap.active = false;
				player.SendMessage("hideWeapons");
				OnHidePlayerControls();
				if (FreeRoamMode == true) {
					DialogueManager.SendMessage("playDialogue","FreeRoam");
				} else {
					DialogueManager.SendMessage("playDialogue","SkipIntro");
				}
			}
			// Intro path: the markers are fully deactivated, not just hidden, and the cutscene
			// camera replaces the player camera before the Intro key is sent.
			if (SkipIntro == false) {
				PlayingDialogue = true;
				PlayerCam.active = false;
				MiniMap.active = false;
				player.SendMessage("hideWeapons");
				CutsceneCamera.active = true;
				OnHidePlayerControls();
				foreach(Transform t in MissionMarkers.transform){
					t.active = false;
				}
				DialogueManager.SendMessage("playDialogue","Intro");
			}
		}
	}

	/// <summary>
	/// Hides the gameplay UI, covers the screen, adds the end text and quit button and swaps the
	/// city ambience for the tense tracks. It then saves mission 1, so the next session loads as a
	/// fresh start with the Intro.
	/// </summary>
	void ShowEndScreen(){
		hideWeapons();
		OnHidePlayerControls();
		MiniMap.active = false;
		if (fadeScreen != null) {
			fadeScreen.active = true;
			fadeScreen.Opacity = 255f;
		}

		if (QuitButton != null)
			QuitButton.active = true;

		if (EndText != null) {
			EndText.active = true;
		}
		if (AudioController.IsPlaying ("city_amb")) {
			AudioController.Stop ("city_amb");
		}
		if (!AudioController.IsPlaying ("Intense1")) {
			AudioController.Play ("Intense1");
		}
		if (!AudioController.IsPlaying ("radioHelp")) {
			AudioController.Play ("radioHelp");
		}
		missionNumber = 1;
		Save.SaveInt ("missionData", missionNumber);
	}

	/// <summary>
	/// Sets up mission 11: Gangster2 and its marker are hidden, Charlie and its marker are shown,
	/// and 11 is saved at once, so a reload resumes here through the Start branch for 11.
	/// </summary>
	void StartArrestMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		if(MissionMarkerCharlie != null)
			MissionMarkerCharlie.active = true;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Charlie")
				t.active = true;
		}
		missionNumber = 11;
     	Save.SaveInt("missionData",missionNumber);
	}

	/// <summary>
	/// Sets up mission 10: Gangster2 comes back, the informant and HoodP are hidden, and 10 is
	/// saved.
	/// </summary>
	void StartMeetingMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = true;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = true;
		}
		if(MissionMarkerInformant != null)
			MissionMarkerInformant.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "HoodP")
				t.active = false;
		}
		missionNumber = 10;
     	Save.SaveInt("missionData",missionNumber);
	}

	/// <summary>
	/// Hides Gangster2 and saves 9, which is the mission number for which the informant cutscene
	/// uses its last key.
	/// </summary>
	void StartSmithMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		missionNumber = 9;
     	Save.SaveInt("missionData",missionNumber);
	}

	/// <summary>
	/// Starts the boat errand without changing missionNumber. onBoatMission makes boarding the boat
	/// show the drop-off text, and DroppedOffBoat later sets the number to 8.
	/// </summary>
	void StartBoatMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		if(BoatMarker != null)
			BoatMarker.active = true;
		if(MissionMarkerBoat != null)
			MissionMarkerBoat.active = true;
		onBoatMission = true;
	}

	/// <summary>
	/// Helicopter counterpart of StartBoatMission; DroppedOffHelicopter later sets missionNumber to
	/// 7.
	/// </summary>
	void StartHelliMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		if(HelicopterMarker != null)
			HelicopterMarker.active = true;
		if(MissionMarkerHelli != null)
			MissionMarkerHelli.active = true;
		onHelicopterMission = true;

	}

	/// <summary>
	/// Van counterpart; DroppedOffVan later sets missionNumber to 6.
	/// </summary>
	void StartVanMission(){
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		onVanMission = true;
		if(VanMarker != null)
			VanMarker.active = true;
		if(MissionMarkerVan != null)
			MissionMarkerVan.active = true;
	}

	/// <summary>
	/// Finishes the boat errand: the player is taken out of the boat at once and the on-foot UI
	/// returns. missionNumber is set to 8 before the passed screen runs, and the passed screen's
	/// case 8 saves it.
	/// </summary>
	void DroppedOffBoat(){
		onBoatMission = false;
		onExitBoat1();
		showWeapons();
		MiniMap.active = true;
		missionNumber = 8;
		// Only PlayerMain restores Gangster2. The renderer is enabled as well because Start may
		// have hidden it through the renderer only.
		if(this.gameObject.name == "PlayerMain"){
			MissionMarkerGangster2.active = true;
			MissionMarkerGangster2.renderer.enabled = true;
			foreach(Transform t in VehicleControl.transform){
				if(t && t.name == "Gangster2")
					t.active = true;
			}
		}
		// The water bounds are turned off here as well as on the exit button, because this exit
		// does not go through that button.
		if(WaterCollBounds != null)
			WaterCollBounds.active = false;
		StartCoroutine(ShowMissionPassedScreen());
	}

	/// <summary>
	/// Helicopter drop-off: exits, restores the UI and sets mission 7, which
	/// ShowMissionPassedScreen saves.
	/// </summary>
	void DroppedOffHelicopter(){
		onHelicopterMission = false;
		onExitHelicopter();
		showWeapons();
		MiniMap.active = true;
		missionNumber = 7;
		if(this.gameObject.name == "PlayerMain"){
			MissionMarkerGangster2.active = true;
			MissionMarkerGangster2.renderer.enabled = true;
			foreach(Transform t in VehicleControl.transform){
				if(t && t.name == "Gangster2")
					t.active = true;
			}
		}
		StartCoroutine(ShowMissionPassedScreen());
	}

	/// <summary>
	/// Van drop-off: exits, restores the UI and sets mission 6 for the passed screen to save.
	/// </summary>
	void DroppedOffVan(){
		onVanMission = false;
		onExitVan();
		showWeapons();
		MiniMap.active = true;
		missionNumber = 6;
		if(this.gameObject.name == "PlayerMain"){
			MissionMarkerGangster2.active = true;
			MissionMarkerGangster2.renderer.enabled = true;
			foreach(Transform t in VehicleControl.transform){
				if(t && t.name == "Gangster2")
					t.active = true;
			}
		}	
		StartCoroutine(ShowMissionPassedScreen());
	}

	/// <summary>
	/// Truck drop-off: sets mission 5. The coroutine that saves it is started on the closing line
	/// of the block.
	/// </summary>
	void DroppedOffBigTruck(){
		onTruckMission = false;
		onExitTruckB();
		showWeapons();
		MiniMap.active = true;
		missionNumber = 5;
		if(this.gameObject.name == "PlayerMain"){
			MissionMarkerGangster2.active = true;
			MissionMarkerGangster2.renderer.enabled = true;
			foreach(Transform t in VehicleControl.transform){
				if(t && t.name == "Gangster2")
					t.active = true;
			}
		}	StartCoroutine(ShowMissionPassedScreen());
	}
	/// <summary>
	/// Shows the truck marker and its mission marker, hides Gangster2 and arms the drop-off text
	/// for when the truck is boarded.
	/// </summary>
	void StartBigTruckMission(){
		if(MissionMarkerBigTruck != null)
			MissionMarkerBigTruck.active = true;
		if(TruckMarker != null)
			TruckMarker.active = true;
		if(MissionMarkerGangster2 != null)
			MissionMarkerGangster2.active = false;
		foreach(Transform t in VehicleControl.transform){
			if(t && t.name == "Gangster2")
				t.active = false;
		}
		onTruckMission = true;
	}
	/// <summary>
	/// Shows the banner, starts the tense track and sets health to 100, then switches on
	/// missionNumber. Cases 1 and 2 advance by one before saving (1 becomes 2, 2 becomes 3); cases
	/// 4 to 8 save the number their caller already set, for example 6 from DroppedOffVan. Each
	/// handled case then waits 10 seconds of scaled time, stops the track, hides the banner and
	/// plays a chime. A number with no case, such as 3 or 9, saves nothing.
	/// </summary>
	IEnumerator ShowMissionPassedScreen(){
		if(MissionPassed != null){
			MissionPassed.active = true;
		}
		if(!AudioController.IsPlaying ("Intense1")){
			AudioController.Play("Intense1");
		}
		unitHealth = (UnitHealth)this.gameObject.GetComponent(typeof(UnitHealth));
		if(unitHealth != null)
			unitHealth.health = 100f;
		switch(missionNumber){
			case 1:
				missionNumber = 2;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 2:
				missionNumber = 3;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 4:
				missionNumber = 4;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 5:
				missionNumber = 5;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 6:
				missionNumber = 6;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 7:
				missionNumber = 7;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
			case 8:
				missionNumber = 8;
				Save.SaveInt("missionData",missionNumber);
				yield return new WaitForSeconds(10f);
				if(AudioController.IsPlaying ("Intense1")){
					AudioController.Stop("Intense1");
				}
				if(MissionPassed != null)
					MissionPassed.active = false;
				if(!AudioController.IsPlaying ("MarkerEnter")){
					AudioController.Play("MarkerEnter");
				}
				break;
		}
	}
	/// <summary>
	/// mNum is the mission whose objects are requested. Cases 1 to 3 act only when it equals the
	/// stored missionNumber, so a request for any other mission does nothing. Case 4 runs
	/// regardless of the stored number.
	/// </summary>
	void OnSetMission(int mNum){
		switch(mNum){
			case 1:
				if(missionNumber == 1){
					// Mission 1 places a shotgun enemy and a limo at fixed points through the
					// shared spawn manager; onRestartWorld later looks for them as EnemyM1_0 and
					// Limo_0 when the player retries.
					Vector3 p1 = new Vector3(402.4098f,9.381949f,446.0887f);
					Quaternion rot = new Quaternion(0, 0, 0, 0);
					MySpawnManager.SharedInstance.SpawnObject(MySpawnManager.SharedInstance.enemyCharacters.EnemyShotgun, p1, rot);

					Vector3 p2 = new Vector3(486.6307f,9.549069f,453.8597f);
					Quaternion rot2 = new Quaternion(0, 90, 90, 0);
					MySpawnManager.SharedInstance.SpawnObject(MySpawnManager.SharedInstance.enemyCharacters.EnemyLimo, p2, rot2);
			     	missionNumber = 1;
				}
				break;
			case 2:
				if(missionNumber == 2){
					
					// Mission 2 places a dollar-bills pickup and a minigun enemy; onRestartWorld
					// looks for them as dollarBills.3_0 and EnemyM3_0.
					Vector3 bagPos = new Vector3(-232.1259f, 0.05702169f, 1613.304f);
					MySpawnManager.SharedInstance.SpawnObject(MySpawnManager.SharedInstance.pickups.dollarBills, bagPos, Quaternion.identity);
					
					Vector3 p3 = new Vector3(-258.3888f,-1.128674f,1609.607f);
					Quaternion rot3 = new Quaternion(0, 0, 0, 0);
					MySpawnManager.SharedInstance.SpawnObject(MySpawnManager.SharedInstance.enemyCharacters.EnemyMiniGun, p3, rot3);

					
			     	missionNumber = 2;
					}
				break;
			case 3:
				if(missionNumber == 3){
					// Mission 3 shows Gangster1 and its marker, which is what lets the Gangster1
					// cutscene find the character.
					MissionMarkerGangster1.active = true;
					foreach(Transform t in VehicleControl.transform){
						if(t && t.name == "Gangster1")
							t.active = true;
					}
			     	missionNumber = 3;
				}
				break;
			case 4:
				// Case 4 swaps Gangster1 for Gangster2 and stores 4. The passed-screen coroutine's
				// case 4 then saves 4.
				MissionMarkerGangster1.active = false;
				foreach(Transform t in VehicleControl.transform){
					if(t && t.name == "Gangster1")
						t.active = false;
				}
				MissionMarkerGangster2.active = true;
				foreach(Transform t in VehicleControl.transform){
					if(t && t.name == "Gangster2")
						t.active = true;
				}
			   	missionNumber = 4;
				StartCoroutine(ShowMissionPassedScreen());
				break;
		}
	}
	void onRestartWorld(){
		// The reset coroutine is started by its name string, and the SkipIntro dialogue begins
		// straight away while that coroutine is still on its 3-second fade.
		StartCoroutine("onResetPlayer");
		DialogueManager.SendMessage("playDialogue","SkipIntro");
		// did they pass the first mission
		// but died on the second mission
		// so we need to move everything back in the scene to respawn
		if(missionNumber == 1){

			// GameObject.Find returns only active objects, so anything already gone from the scene
			// is skipped by the null checks. The same mission number is saved again; only one of
			// the two blocks can run, because the number is unchanged between them.
			GameObject enemyToRemove = GameObject.Find("EnemyM1_0");
			GameObject limoToRemove = GameObject.Find("Limo_0");
			if(enemyToRemove != null)
				DespawnItem(enemyToRemove);
			if(limoToRemove != null)
				DespawnItem(limoToRemove);
			missionNumber = 1;
			Save.SaveInt("missionData",missionNumber);
		}
		if(missionNumber == 2){

			GameObject enemyToRemove = GameObject.Find("EnemyM3_0");
			GameObject pickupToRemove = GameObject.Find("dollarBills.3_0");
			if(enemyToRemove != null)
				DespawnItem(enemyToRemove);
			if(pickupToRemove != null)
				DespawnItem(pickupToRemove);
			missionNumber = 2;
			Save.SaveInt("missionData",missionNumber);
		}

	}

	// Cutscenes
	void OnSetPlayerCutscene(string tName){
		// Stages the dialogue for the trigger named tName. It swaps in the cutscene camera, hides
		// the minimap, and moves camera and player to fixed points for that speaker, with the
		// player keeping its own height. It calls LookAt on both with the speaker's position, its
		// y set to the player's y and then negated, sets PlayingDialogue and sends the dialogue
		// key. missionNumber picks the key, and a trigger and mission pair with no branch does
		// nothing.
		Vector3 pPos = new Vector3();
		Vector3 cPos = new Vector3();
		GameObject targetObject = null;
		Vector3 targetPosition = new Vector3();
		Vector3 informantSpeaker = new Vector3();
		Vector3 meetingSpeaker = new Vector3();
		Vector3 firstDemoSpeaker = new Vector3();
		Vector3 secondDemoSpeaker = new Vector3();
		Vector3 gangster1Speaker = new Vector3();
		Vector3 gangster2SpeakerOne = new Vector3();
		Vector3 gangster2SpeakerTwo = new Vector3();
		Vector3 gangster2SpeakerThree = new Vector3();
		Vector3 gangster2SpeakerFour = new Vector3();
		Vector3 gangster2SpeakerFive = new Vector3();
		Vector3 gangster2SpeakerSix = new Vector3();
		// The Charlie branch checks neither the mission number nor the instance name, so it runs
		// on whichever instance receives the message.
		if(tName == "Charlie"){
			animation.Play("IdleC");
			PlayerCam.active = false;
			CutsceneCamera.active = true;
			MiniMap.active = false;
			cPos.x = -373.9383f;
			cPos.y = -17.20356f;
			cPos.z = 1954.776f;
			CutsceneCamera.transform.position = cPos;
			
			pPos.x = -370.608f;
			pPos.y = player.transform.position.y;
			pPos.z = 1957.507f;
			player.transform.position = pPos;
			
			targetObject = GameObject.Find("Charlie");
			targetPosition = targetObject.transform.position;
			targetPosition.y = player.transform.position.y;
			player.transform.LookAt(-targetPosition);
			CutsceneCamera.transform.LookAt(-targetPosition);
			PlayingDialogue = true;
			DialogueManager.SendMessage("playDialogue","Arrest");
		}
		// The Boss scene plays only for mission 1 and only on PlayerMain, using the same camera
		// and player points as the respawn.
		if(tName == "Boss"){
			if(missionNumber == 1){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = 31.15383f;
					cPos.y = 6.024875f;
					cPos.z = -19.14486f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = 27.64991f;
					pPos.y = player.transform.position.y;
					pPos.z = -18.93952f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Boss");
					targetPosition = targetObject.transform.position;
					targetPosition.y = player.transform.position.y;
					player.transform.LookAt(-targetPosition);
					CutsceneCamera.transform.LookAt(-targetPosition);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Intro");
				}
			}
		}
		// The informant is always staged at the same spot; only the dialogue key changes with the
		// mission.
		if(tName == "Informant"){
			if(missionNumber == 1){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					informantSpeaker = targetObject.transform.position;
					informantSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-informantSpeaker);
					CutsceneCamera.transform.LookAt(-informantSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Bill1");
				}
			}
			if(missionNumber == 2){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					meetingSpeaker = targetObject.transform.position;
					meetingSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-meetingSpeaker);
					CutsceneCamera.transform.LookAt(-meetingSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Bill2");
				}
			}
			if(missionNumber == 3){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					firstDemoSpeaker = targetObject.transform.position;
					firstDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-firstDemoSpeaker);
					CutsceneCamera.transform.LookAt(-firstDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Bill3");
				}
			}
			// Missions 4 through 8 all stage the same scene with the same key; mission 9 gets its
			// own key, and 10 or higher has no informant scene.
			if(missionNumber == 4){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","NoReport");
				}
			}
			if(missionNumber == 5){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","NoReport");
				}
			}
			if(missionNumber == 6){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","NoReport");
				}
			}
			if(missionNumber == 7){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","NoReport");
				}
			}
			if(missionNumber == 8){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","NoReport");
				}
			}
			if(missionNumber == 9){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -47.6658f;
					cPos.y = 1f;
					cPos.z = -663.22f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -46.63478f;
					pPos.y = player.transform.position.y;
					pPos.z = -663.0169f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("HoodP");
					secondDemoSpeaker = targetObject.transform.position;
					secondDemoSpeaker.y = player.transform.position.y;
					player.transform.LookAt(-secondDemoSpeaker);
					CutsceneCamera.transform.LookAt(-secondDemoSpeaker);
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Bill5");
				}
			}
		}
		// The Gangster1 scene exists only for mission 3.
		if(tName == "Gangster1"){
			if(missionNumber == 3){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -49.49429f;
					cPos.y = 17.91906f;
					cPos.z = -1926.216f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -53.88242f;
					pPos.y = player.transform.position.y;
					pPos.z = -1926.229f;
					player.transform.position = pPos;
					
					// Gangster1 is active only after OnSetMission case 3, and Find skips inactive
					// objects. The null check lets the dialogue still play, with the player and
					// camera moved but not turned.
					targetObject = GameObject.Find("Gangster1");
					if(targetObject != null){
						gangster1Speaker = targetObject.transform.position;
						gangster1Speaker.y = player.transform.position.y;
						player.transform.LookAt(-gangster1Speaker);
						CutsceneCamera.transform.LookAt(-gangster1Speaker);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Bill4");
				}
			}
		}
		// Gangster2 has a scene for missions 4 to 8 and 10, each with its own key; missions 9 and
		// 11, when Gangster2 is hidden, have none.
		if(tName == "Gangster2"){
			if(missionNumber == 4){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerOne = targetObject.transform.position;
						gangster2SpeakerOne.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerOne);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerOne);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus1");
				}
			}

			if(missionNumber == 5){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerTwo = targetObject.transform.position;
						gangster2SpeakerTwo.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerTwo);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerTwo);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus2");
				}
			}

			if(missionNumber == 6){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerThree = targetObject.transform.position;
						gangster2SpeakerThree.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerThree);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerThree);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus3");
				}
			}
			if(missionNumber == 7){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerFour = targetObject.transform.position;
						gangster2SpeakerFour.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerFour);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerFour);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus4");
				}
			}
			if(missionNumber == 8){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerFive = targetObject.transform.position;
						gangster2SpeakerFive.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerFive);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerFive);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus5");
				}
			}
			if(missionNumber == 10){
				if(this.gameObject.name == "PlayerMain"){
					animation.Play("IdleC");
					PlayerCam.active = false;
					CutsceneCamera.active = true;
					MiniMap.active = false;
					cPos.x = -12.33222f;
					cPos.y = -13.6765f;
					cPos.z = 141.7908f;
					CutsceneCamera.transform.position = cPos;
					
					pPos.x = -8.467312f;
					pPos.y = player.transform.position.y;
					pPos.z = 142.9636f;
					player.transform.position = pPos;
					
					targetObject = GameObject.Find("Gangster2");
					if(targetObject != null){
						gangster2SpeakerSix = targetObject.transform.position;
						gangster2SpeakerSix.y = player.transform.position.y;
						player.transform.LookAt(-gangster2SpeakerSix);
						CutsceneCamera.transform.LookAt(-gangster2SpeakerSix);
					}
					PlayingDialogue = true;
					DialogueManager.SendMessage("playDialogue","Marcus6");
				}
			}
		}

	}
	/// <summary>
	/// Returns a spawned object to the shared spawn manager. item must carry a FastSpawnObject
	/// component, which is what UnspawnObject is given.
	/// </summary>
	void DespawnItem(GameObject item){
		thisSpawnObject = (FastSpawnObject)item.GetComponent(typeof(FastSpawnObject));
		MySpawnManager.SharedInstance.UnspawnObject(thisSpawnObject);
		item = null;
		thisSpawnObject = null;
		if(item == null)
			Destroy(item);
	}
	/// <summary>
	/// Same release as DespawnItem, followed by the passed screen; with missionNumber 2 the
	/// coroutine advances and saves 3.
	/// </summary>
	void DespawnPickup(GameObject item){
		thisSpawnObject = (FastSpawnObject)item.GetComponent(typeof(FastSpawnObject));
		MySpawnManager.SharedInstance.UnspawnObject(thisSpawnObject);
		item = null;
		thisSpawnObject = null;
		if(item == null)
			Destroy(item);
		StartCoroutine(ShowMissionPassedScreen());
	}

	/// <summary>
	/// Same release as DespawnItem, followed by the passed screen; with missionNumber 1 the save
	/// advances to 2.
	/// </summary>
	void DespawnLimo(GameObject item){
		thisSpawnObject = (FastSpawnObject)item.GetComponent(typeof(FastSpawnObject));
		MySpawnManager.SharedInstance.UnspawnObject(thisSpawnObject);
		item = null;
		thisSpawnObject = null;
		if(item == null)
			Destroy(item);
		StartCoroutine(ShowMissionPassedScreen());
	}
	void Update(){	
		// The siren turns at 450 degrees per second regardless of frame rate. Example: at 60 fps,
		// deltaTime is about 0.0167, which is about 7.5 degrees per frame.
		if(SirenOn == true){
			angle += Time.deltaTime * 450f;
			if(reflektor != null)
				reflektor.transform.localEulerAngles = new Vector3(0, angle, 0);
		}
	}
	public void LaunchWeapon(int index)
	{
		// The index is stored before the range check, so the parameterless overload fires the same
		// slot next time. Only the upper bound is compared with the array length.
		CurrentWeapon = index;
		if(CurrentWeapon < WeaponLists.Length){
			if(WeaponLists[index] != null){
				WeaponLists[index].gameObject.GetComponent<WeaponLauncher>().Shoot();
			}
		}
	}
	public void LaunchWeapon()
	{
		// Fires whatever slot the select handlers or the last indexed call left in CurrentWeapon;
		// a null slot is skipped without a shot.
		if(CurrentWeapon < WeaponLists.Length){
			if(WeaponLists[CurrentWeapon] != null){
				WeaponLists[CurrentWeapon].gameObject.GetComponent<WeaponLauncher>().Shoot();
			}
		}
	}

	public void OnPoliceLightDown(dfControl ignore, dfMouseEventArgs args)
	{
		// Toggles on each press. The first press lights the reflektor children and starts the
		// siren sound; the next hides them and stops it. SirenOn changes only when reflektor is
		// assigned.
		if(SirenOn == false){
			if(reflektor != null){
				foreach(Transform t in reflektor.transform)
					t.active = true;
				SirenOn = true;
			}
			if (!AudioController.IsPlaying ("Siren")){
				AudioController.Play("Siren");
			}
		}else{
			if(reflektor != null){
				SirenOn = false;
				foreach(Transform t in reflektor.transform)
					t.active = false;
			}
			if (AudioController.IsPlaying ("Siren")){
				AudioController.Stop("Siren");
			}

		}
	}
	/// <summary>
	/// The release callback does nothing, so a single tap is a full toggle.
	/// </summary>
	public void OnPoliceLightUp(dfControl ignore, dfMouseEventArgs args)
	{
	}
	
	void OnEnable ()
	{
		// The touch events are static, so every enabled instance, PlayerMain and ControlsGame
		// alike, receives every press and stick move. That is why the handlers filter on
		// gameObject.name and joystick name.
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		
		EasyButton.On_ButtonPress += On_ButtonPress;
		EasyButton.On_ButtonUp += On_ButtonUp;
	}
	
	void OnDisable ()
	{
		// Unsubscribing here keeps a disabled instance from still reacting to input through the
		// static events.
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}
	
	/// <summary>
	/// Repeats the OnDisable unsubscription. Removing a handler that is no longer attached leaves a
	/// C# event unchanged, so running both is harmless.
	/// </summary>
	void OnDestroy ()
	{
		// Remove all event handlers
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		
		EasyButton.On_ButtonPress -= On_ButtonPress;
		EasyButton.On_ButtonUp -= On_ButtonUp;
	}

	/// <summary>
	/// Only the boost and brake buttons have release actions, and they need a driven vehicle. The
	/// other named buttons act on press and are ignored here.
	/// </summary>
	void On_ButtonUp (string buttonName)
	{
		if (buttonName == "EnterVehicleButton") {
			return;
		}
		if (buttonName == "ExitVehicleButton") {
			return;
		}
		if (buttonName == "VehicleFlipButton") {
			return;
		}
		if (buttonName == "VehicleHornButton") {
			return;
		}
		if (buttonName == "VehicleBoostButton") {
			if (currentVehicle != null) {
				currentVehicle.SendMessage("OnStopBoost");
			}
			return;
		}
		if (buttonName == "VehicleBreakButton") {
			if (currentVehicle != null) {
				currentVehicle.SendMessage("OnStopHandBreak");
			}
			return;
		}
	}

	/// <summary>
	/// The UI-callback forms ignore their control and mouse arguments and forward to
	/// currentVehicle. That field is null on foot and in the boat or helicopter, so these callbacks
	/// do nothing there.
	/// </summary>
	public void onBoost (dfControl ignore, dfMouseEventArgs args)
	{
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnBoost");
		}
	}
	public void onStopBoost (dfControl ignore, dfMouseEventArgs args)
	{
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnStopBoost");
		}
	}
	public void OnBeepHorn (dfControl ignore, dfMouseEventArgs args)
	{
		// The horn plays only if it is not already sounding, so repeated taps do not stack copies.
		if (!AudioController.IsPlaying ("AirHorn")) {
			AudioController.Play("AirHorn");
		}
	}
	/// <summary>
	/// Paired with OnStopHandBreak and with the VehicleBreakButton release, which send the stop
	/// message for the same brake.
	/// </summary>
	public void OnHandbreak (dfControl ignore, dfMouseEventArgs args)
	{
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnHandBreak");
		}
	}
	public void OnStopHandBreak (dfControl ignore, dfMouseEventArgs args)
	{
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnStopHandBreak");
		}
	}

	/// <summary>
	/// Sends the same OnFlipVehicle message that every ground-vehicle exit also sends.
	/// </summary>
	public void OnFlipVehicle (dfControl ignore, dfMouseEventArgs args)
	{
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
	}

	// 5
	void onEnterBus(){
		// Bus boarding sequence, shared in shape by the truck, van, ice-cream van and car. It
		// drops the trigger, sets the flags, hides the on-foot controls and plays the door sound.
		// It then turns off the player's collision and renderers, parents the player under the
		// seat anchor, places and turns it, and starts the door coroutine that finishes by sending
		// changeVehicle.
		canInteract = false;
		inVehicle = true;
		// Setting inTruck sends the right drive stick to TruckCam instead of DrivingCam for this
		// vehicle.
		inTruck = true;
		OnHidePlayerControls();
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		if (VanDoor != null) {
			VanDoor.animation.Play ("DoorOpen");
		}
		if (player != null && BusParent != null) {
			// A disabled CharacterController stops the player's capsule from colliding with the
			// vehicle it now rides in. Hidden renderers keep the character from showing through
			// the cab.
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			// Parenting makes the hidden player follow the bus, so the exit point is computed from
			// where the bus is at that moment.
			player.transform.parent = BusParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = BusParent.transform.position.x;
			playerPosition.y = BusParent.transform.position.y - 1f;
			playerPosition.z = BusParent.transform.position.z;
			playerRotation.x = BusParent.transform.rotation.x;
			playerRotation.y = BusParent.transform.rotation.y;
			playerRotation.z = BusParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = BusParent.transform.forward;
			// Faces the player against the anchor's forward axis; this replaces the rotation
			// assigned just before.
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
			// CloseBusDoor takes about 2.6 seconds before GlobalControl is told to switch to the
			// bus.
			StartCoroutine(CloseBusDoor());
		}
	}
	void onExitBus(){
		// Bus exit sequence, shared in shape by the other enclosed vehicles. It flips the vehicle,
		// hides the driving controls, tells GlobalControl to disable the vehicle and plays the
		// engine-off and door sounds. It then unparents and places the player, turns off the
		// siren, restores collision and renderers and leaves the rest to OutOfBus.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inTruck = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		if (!AudioController.IsPlaying ("CarTurnOff")) {
			AudioController.Play("CarTurnOff");
		}
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		
		player.animation.Play("GetOutOfCar");
		if (player != null && BusParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			// The exit point is offset along world X, not along the bus's side, so its direction
			// does not rotate with the bus. Example: anchor at (10, 3, 5) puts the player at (8.2,
			// 0.5, 5).
			playerPosition.x = BusParent.transform.position.x - 1.8f;
			playerPosition.y = BusParent.transform.position.y-2.5f;
			playerPosition.z = BusParent.transform.position.z;
			playerRotation.x = BusParent.transform.rotation.x;
			playerRotation.y = BusParent.transform.rotation.y;
			playerRotation.z = BusParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = BusParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			// The siren lights and sound are shut off on every ground-vehicle exit, whichever
			// vehicle was driven.
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
		
			// Collision and visibility return before the coroutine's delays, so the player is
			// solid and visible during the door and idle animation.
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			StartCoroutine(OutOfBus());
		}		
	}
	// 3
	void onEnterTruckB(){
		// Same sequence as onEnterBus, using TruckBParent; CloseTruckBDoor also hides TruckMarker
		// once the engine starts.
		canInteract = false;
		inVehicle = true;
		inTruck = true;
		OnHidePlayerControls();
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		if (VanDoor != null) {
			VanDoor.animation.Play ("DoorOpen");
		}
		if (player != null && TruckBParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			player.transform.parent = TruckBParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = TruckBParent.transform.position.x;
			playerPosition.y = TruckBParent.transform.position.y - 1f;
			playerPosition.z = TruckBParent.transform.position.z;
			playerRotation.x = TruckBParent.transform.rotation.x;
			playerRotation.y = TruckBParent.transform.rotation.y;
			playerRotation.z = TruckBParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = TruckBParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
			StartCoroutine(CloseTruckBDoor());
		}
	}


	void onExitTruckB(){
		// Same exit as the bus, with the same offsets (1.8 along X and 2.5 down); OutOfTruckB
		// finishes it.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inTruck = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		if (!AudioController.IsPlaying ("CarTurnOff")) {
			AudioController.Play("CarTurnOff");
		}
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		
		player.animation.Play("GetOutOfCar");
		if (player != null && TruckBParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = TruckBParent.transform.position.x - 1.8f;
			playerPosition.y = TruckBParent.transform.position.y-2.5f;;
			playerPosition.z = TruckBParent.transform.position.z;
			playerRotation.x = TruckBParent.transform.rotation.x;
			playerRotation.y = TruckBParent.transform.rotation.y;
			playerRotation.z = TruckBParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = TruckBParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			StartCoroutine(OutOfTruckB());
		}		
	}
	// 7
	void onEnterIceCreamVan(){
		// Like the bus entry, but inTruck stays false, so the right stick steers DrivingCam, and
		// no door animation plays.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		if (player != null && IceCreamVanParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			player.transform.parent = IceCreamVanParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = IceCreamVanParent.transform.position.x;
			playerPosition.y = IceCreamVanParent.transform.position.y - 1f;
			playerPosition.z = IceCreamVanParent.transform.position.z;
			playerRotation.x = IceCreamVanParent.transform.rotation.x;
			playerRotation.y = IceCreamVanParent.transform.rotation.y;
			playerRotation.z = IceCreamVanParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = IceCreamVanParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
			StartCoroutine(CloseIceCreamVanDoor());
		}
	}
	void onExitIceCreamVan(){
		// Same exit shape and offsets as the bus; OutOfIceCreamVan waits a little longer before
		// the door sound.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		if (!AudioController.IsPlaying ("CarTurnOff")) {
			AudioController.Play("CarTurnOff");
		}
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		
		player.animation.Play("GetOutOfCar");
		if (player != null && IceCreamVanParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = IceCreamVanParent.transform.position.x - 1.8f;
			playerPosition.y = IceCreamVanParent.transform.position.y-2.5f;
			playerPosition.z = IceCreamVanParent.transform.position.z;
			playerRotation.x = IceCreamVanParent.transform.rotation.x;
			playerRotation.y = IceCreamVanParent.transform.rotation.y;
			playerRotation.z = IceCreamVanParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = IceCreamVanParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			StartCoroutine(OutOfIceCreamVan());
		}		
	}

	// 6
	void onEnterVan(){
		// Opens VanDoor and leaves inTruck false. CloseVanDoor also hides VanMarker, which
		// StartVanMission showed.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		if (VanDoor != null) {
			VanDoor.animation.Play ("DoorOpen");
		}
		if (player != null && VanParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			player.transform.parent = VanParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = VanParent.transform.position.x;
			playerPosition.y = VanParent.transform.position.y - 1f;
			playerPosition.z = VanParent.transform.position.z;
			playerRotation.x = VanParent.transform.rotation.x;
			playerRotation.y = VanParent.transform.rotation.y;
			playerRotation.z = VanParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = VanParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
			StartCoroutine(CloseVanDoor());
		}
	}
	void onExitVan(){
		// Same exit shape and offsets as the bus; OutOfVan also plays VanDoor's close clip.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		if (!AudioController.IsPlaying ("CarTurnOff")) {
			AudioController.Play("CarTurnOff");
		}
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	

		player.animation.Play("GetOutOfCar");
		if (player != null && VanParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = VanParent.transform.position.x - 1.8f;
			playerPosition.y = VanParent.transform.position.y-2.5f;
			playerPosition.z = VanParent.transform.position.z;
			playerRotation.x = VanParent.transform.rotation.x;
			playerRotation.y = VanParent.transform.rotation.y;
			playerRotation.z = VanParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = VanParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			StartCoroutine(OutOfVan());
		}		
	}

	void onEnterVehicle(){
		// Unlike the enclosed vehicles, the car keeps the player's renderers on, so the character
		// stays visible in the seat; only collision is turned off.
		if(car1T != null)
			car1T.active = false;
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}
		if (car1Door != null) {
			car1Door.animation.Play ("DoorOpen");
		}
		if (player != null && playerCarParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.transform.parent = playerCarParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = playerCarParent.transform.position.x;
			playerPosition.y = playerCarParent.transform.position.y - 1f;
			playerPosition.z = playerCarParent.transform.position.z;
			playerRotation.x = playerCarParent.transform.rotation.x;
			playerRotation.y = playerCarParent.transform.rotation.y;
			playerRotation.z = playerCarParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerCarParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
			StartCoroutine(CloseCarDoor());
		}
	}
	void onExitVehicle(){
		// Car exit: the door opens with the GetOutOfCar clip, the player is set down closer than
		// for the larger vehicles, and the renderers are left as they were.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		if (!AudioController.IsPlaying ("CarTurnOff")) {
			AudioController.Play("CarTurnOff");
		}
		if (!AudioController.IsPlaying ("CarDoorOpen")) {
			AudioController.Play("CarDoorOpen");
		}	
		// The GetOutOfCar clip is played only when car1Door is assigned.
		if (car1Door != null) {
			car1Door.animation.Play ("DoorOpen");
			player.animation.Play("GetOutOfCar");
		}
		if (player != null && playerCarParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			// Example: anchor at (0, 2, 0) puts the player at (-0.8, 0.2, 0).
			playerPosition.x = playerCarParent.transform.position.x - 0.8f;
			playerPosition.y = playerCarParent.transform.position.y-1.8f;
			playerPosition.z = playerCarParent.transform.position.z;
			playerRotation.x = playerCarParent.transform.rotation.x;
			playerRotation.y = playerCarParent.transform.rotation.y;
			playerRotation.z = playerCarParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerCarParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			StartCoroutine(OutOfCar());
		}		
	}

	/// <summary>
	/// Timeline after boarding: door-close sound at 0.9 s (0.5 s plus 0.4 s), ignition at 1.6 s,
	/// and the changeVehicle message for Bus at 2.6 s. The sounds are skipped if already playing.
	/// </summary>
	IEnumerator CloseBusDoor(){
		yield return new WaitForSeconds(0.5f);
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		yield return new WaitForSeconds(0.7f);
		if (!AudioController.IsPlaying ("CarIgnition")) {
			AudioController.Play("CarIgnition");
		}
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","Bus");
		}
	}


	/// <summary>
	/// Same 0.9, 1.6 and 2.6 second timeline as the bus. Afterwards it hides TruckMarker if Find
	/// still sees it active, which StartBigTruckMission showed.
	/// </summary>
	IEnumerator CloseTruckBDoor(){
		yield return new WaitForSeconds(0.9f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		yield return new WaitForSeconds(0.7f);
		if (!AudioController.IsPlaying ("CarIgnition")) {
			AudioController.Play("CarIgnition");
		}
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","TruckB");
		}
		GameObject marker = GameObject.Find("TruckMarker");
		if(marker != null){
			marker.active = false;
		}
	}
	/// <summary>
	/// Same timeline as the truck, ending in changeVehicle with the IceCreamVan key.
	/// </summary>
	IEnumerator CloseIceCreamVanDoor(){
		yield return new WaitForSeconds(0.9f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		yield return new WaitForSeconds(0.7f);
		if (!AudioController.IsPlaying ("CarIgnition")) {
			AudioController.Play("CarIgnition");
		}
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","IceCreamVan");
		}
	}


	/// <summary>
	/// Same timeline, ending in changeVehicle with the Van key and hiding VanMarker.
	/// </summary>
	IEnumerator CloseVanDoor(){
		yield return new WaitForSeconds(0.9f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		yield return new WaitForSeconds(0.7f);
		if (!AudioController.IsPlaying ("CarIgnition")) {
			AudioController.Play("CarIgnition");
		}
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","Van");
		}
		GameObject marker = GameObject.Find("VanMarker");
		if(marker != null){
			marker.active = false;
		}
	}
	/// <summary>
	/// After leaving the bus: door sound at 0.4 s, idle crossfade, then SwitchToPlayerMode to
	/// GlobalControl at 1.4 s. It then shows the on-foot controls, clears inVehicle and inTruck and
	/// wakes the traffic.
	/// </summary>
	IEnumerator OutOfBus(){
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		inTruck = false;
		// Searches each block's children for ones named Vehicles and sends onResumePlayer to each
		// of their direct children. DontRequireReceiver keeps children without that method from
		// raising an error.
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	/// <summary>
	/// Same as OutOfBus for the truck, clearing inTruck too.
	/// </summary>
	IEnumerator OutOfTruckB(){
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		inTruck = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	/// <summary>
	/// Waits 0.9 s before the door sound, so control returns 1.9 s after the exit. inTruck is left
	/// alone because this vehicle never sets it.
	/// </summary>
	IEnumerator OutOfIceCreamVan(){
		yield return new WaitForSeconds(0.9f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}	
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	
	/// <summary>
	/// VanDoor closes at 0.5 s, the door sound plays at 0.9 s, and control returns at 1.9 s.
	/// </summary>
	IEnumerator OutOfVan(){
		yield return new WaitForSeconds(0.5f);
		if (VanDoor != null) {
			VanDoor.animation.Play ("DoorClose");
		}
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}	
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	
	/// <summary>
	/// Car timeline: door closes at 0.5 s, sound at 0.9 s, ignition at 1.6 s, and the changeVehicle
	/// message for Car1 at 2.6 s.
	/// </summary>
	IEnumerator CloseCarDoor(){
		yield return new WaitForSeconds(0.5f);
		if (car1Door != null) {
			car1Door.animation.Play ("DoorClose");
		}
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}
		yield return new WaitForSeconds(0.7f);
		if (!AudioController.IsPlaying ("CarIgnition")) {
			AudioController.Play("CarIgnition");
		}
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","Car1");
		}
	}

	/// <summary>
	/// Car door closes at 0.5 s and the sound plays at 0.9 s; control returns at 1.9 s after the
	/// exit.
	/// </summary>
	IEnumerator OutOfCar(){
		yield return new WaitForSeconds(0.5f);
		if (car1Door != null) {
			car1Door.animation.Play ("DoorClose");
		}
		yield return new WaitForSeconds(0.4f);
		if (!AudioController.IsPlaying ("CarDoorClose")) {
			AudioController.Play("CarDoorClose");
		}	
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	/// <summary>
	/// The bikes have no doors, so control returns 1 second after leaving any of the four bikes,
	/// with the same traffic wake-up as the other exits.
	/// </summary>
	IEnumerator OffOfBike(){
		player.animation.CrossFade("IdleC");
		yield return new WaitForSeconds(1f);
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inVehicle = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
	}
	void onReloadWeapon(){
		// The flag keeps the run and stick-release branches from replacing the reload clip; the
		// walk branch does not check it.
		reloading = true;
		if(this.gameObject.name == "PlayerMain" ){
			animation.CrossFade("WeaponReload");
			if (!AudioController.IsPlaying ("Reload")) {
				AudioController.Play("Reload");
			}
		}
	}
	void onReloaded(){
		// Ends the reload: the weapon idle clip returns and the reload sound is cut if still
		// playing.
		reloading = false;
		if(this.gameObject.name == "PlayerMain" ){
			animation.CrossFade("WeaponIdle");
			if (AudioController.IsPlaying ("Reload")) {
				AudioController.Stop("Reload");
			}
		}
	}
	public void onQuitGame (dfControl ignore, dfMouseEventArgs args)
	{
		// Application.Quit closes a built player and has no effect in the editor.
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		Application.Quit();
	}
	public void onRestartGame (dfControl ignore, dfMouseEventArgs args)
	{
		// Clears the death overlay and its music before onRestartWorld moves the player and
		// despawns the mission objects.
		if(FailedText != null)
			FailedText.active = false;
		if(RetryButton != null)
			RetryButton.active = false;
		if(QuitButton != null)
			QuitButton.active = false;
		if(AudioController.IsPlaying ("radioHelp")){
			AudioController.Stop("radioHelp");
		}
		if(AudioController.IsPlaying ("Intense1")){
			AudioController.Stop("Intense1");
		}
		if(!AudioController.IsPlaying ("MarkerEnter")){
			AudioController.Play("MarkerEnter");
		}
		// restart mission
		onRestartWorld();
	}
	
	IEnumerator onResetPlayer() {
		// Covers the screen, hides the markers and turns off the player's collision and rendering
		// so the move below is not seen.
		if (fadeScreen != null) {
			fadeScreen.active = true;
			fadeScreen.Opacity = 255f;
		}
		foreach (Transform t in MissionMarkers.transform) {
			t.renderer.enabled = false;
		}
		foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
			c.enabled = false;
		}
		foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
			r.enabled = false;
		}
		// Three seconds of scaled time; while the game is paused (timeScale 0) the wait does not
		// advance.
		yield return new WaitForSeconds (3f);
		// Only PlayerMain is repositioned. The cutscene camera stays on, and nothing in this
		// coroutine switches back to PlayerCam.
		if (this.gameObject.name == "PlayerMain") {

			Vector3 pPos = new Vector3 (); 
			Vector3 cPos = new Vector3 ();
			Quaternion cRot = new Quaternion ();
			GameObject targetObject = null;
		
			animation.Play ("IdleC");
			PlayerCam.active = false;
			CutsceneCamera.active = true;
			MiniMap.active = false;
			cPos.x = 31.15383f;
			cPos.y = 6.024875f;
			cPos.z = -19.14486f;
			CutsceneCamera.transform.position = cPos;
		
			pPos.x = 27.64991f;
			pPos.y = 3.26422f;
			pPos.z = -18.93952f;
			player.transform.position = pPos;
		
			// The Boss character is reactivated because the restart drops the player back at the
			// Boss meeting spot. The playerRespawn object supplies the LookAt point.
			targetObject = GameObject.Find ("playerRespawn");
			foreach (Transform t in VehicleControl.transform) {
				if (t && t.name == "Boss")
					t.active = true;
			}
			Vector3 targetPosition = targetObject.transform.position;
			targetPosition.y = player.transform.position.y;
			player.transform.LookAt (-targetPosition);
			CutsceneCamera.transform.LookAt (-targetPosition);
			cRot.x = 0f;
			cRot.y = player.transform.rotation.y;
			cRot.z = 0;
			player.transform.rotation = cRot;
		
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			if (fadeScreen != null) {
				fadeScreen.Opacity = 0f;
				fadeScreen.active = false;
			}
			if (!AudioController.IsPlaying ("city_amb")) {
				AudioController.Play ("city_amb");
			}
		}
	}
	
	void onPlayerIsDead(){
		// Hides the weapons and controls, plays the death clip and starts the menu coroutine by
		// name.
		hideWeapons();
		OnHidePlayerControls();
		MiniMap.active = false;
		if(pShadow != null)
			pShadow.renderer.enabled = false;
		animation.CrossFade("maleDeath01");
		StartCoroutine("ShowRestartMenu");
	}
	
	IEnumerator ShowRestartMenu()
	{
		// The tense track starts at once; after 3 seconds the radio sound plays and the retry and
		// quit options appear.
		if (AudioController.IsPlaying ("city_amb")) {
			AudioController.Stop ("city_amb");
		}
		if (!AudioController.IsPlaying ("Intense1")) {
			AudioController.Play ("Intense1");
		}
		yield return new WaitForSeconds(3f);
		if (!AudioController.IsPlaying ("radioHelp")) {
			AudioController.Play ("radioHelp");
		}
		if(FailedText != null)
			FailedText.active = true;
		if(RetryButton != null)
			RetryButton.active = true;
		if(QuitButton != null)
			QuitButton.active = true;
	}
	
	public void onSelectMenu (dfControl ignore, dfMouseEventArgs args)
	{
		// Time.timeScale 0 freezes scaled time, so door coroutines, fades and the 10-second
		// banners pause along with the game. The pause UI appears only outside dialogue, but time
		// stops either way.
		Time.timeScale = 0;
		if(!PlayingDialogue){
			hideWeapons();
			OnHidePlayerControls();
			MiniMap.active = false;
			if(!AudioController.IsPlaying("MarkerEnter")){
				AudioController.Play("MarkerEnter");
			}
			if(PausedText != null)
				PausedText.active = true;
			if(ResumeButton != null)
				ResumeButton.active = true;
			if(QuitButton != null)
				QuitButton.active = true;
		}
	}
	public void onResumeGame (dfControl ignore, dfMouseEventArgs args)
	{
		// The player joysticks are children of ControlsGame, so their display is requested from
		// that instance by message. timeScale goes back to 1 even during dialogue.
		if(!PlayingDialogue){
			GameObject Controls = GameObject.Find("ControlsGame");
			if(ResumeButton != null)
				ResumeButton.active = false;
			if(QuitButton != null)
				QuitButton.active = false;
			if(PausedText != null)
				PausedText.active = false;
			showWeapons();
			Controls.SendMessage("OnShowPlayerControls");
			MiniMap.active = true;
			if(!AudioController.IsPlaying("MarkerEnter")){
				AudioController.Play("MarkerEnter");
			}
		}
		Time.timeScale = 1;
	}

	private void hideWeapons(){
		// Clears every overlay and the shoot button. On PlayerMain it also disables all weapons
		// and returns to the idle clip.
		if(FailedText != null)
			FailedText.active = false;
		if(MissionPassed != null)
			MissionPassed.active = false;
		if(RetryButton != null)
			RetryButton.active = false;
		if(QuitButton != null)
			QuitButton.active = false;
		if(PausedText != null)
			PausedText.active = false;
		if(ResumeButton != null)
			ResumeButton.active = false;
		if(ShootButton != null)
			ShootButton.active = false;
		if(this.gameObject.name == "PlayerMain"){
			disableWeapons();
			animation.CrossFade("IdleC");
			CurrentWeapon = 0;
			weaponEquipped = false;
		}
		// The bar is deactivated once per child, so a bar with no children is left as it was. The
		// same holds for StatusBar below.
		if(WeaponBar != null){
			foreach(Transform t in WeaponBar.transform){
				WeaponBar.active = false;
			}
		}
		if(StatusBar != null){
			foreach(Transform t in StatusBar.transform){
				StatusBar.active = false;
			}
		}
		if(MenuButton != null)
		   MenuButton.active = false;
		CurrentWeapon = 0;
		weaponEquipped = false;
	}

	private void showWeapons(){
		// Shows the bars and the menu button but leaves the shoot button off and calls
		// disableWeapons, so the player returns with no weapon drawn.
		if(ShootButton != null)
			ShootButton.active = false;
		if(WeaponBar != null){
			foreach(Transform t in WeaponBar.transform){
				WeaponBar.active = true;
			}
		}
		if(StatusBar != null){
			foreach(Transform t in StatusBar.transform){
				StatusBar.active = true;
			}
		}
		if(MenuButton != null)
			MenuButton.active = true;
		disableWeapons();
	}
	
	private void disableWeapons(){
		// Only PlayerMain owns the weapons. The HUD and meshes of slots 0, 1, 2, 3 and 6 are
		// hidden, including each child named minigun_part1 under slots 0 and 6.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = false;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[0].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			WeaponLists[1].gameObject.renderer.enabled = false;
			WeaponLists[2].gameObject.renderer.enabled = false;
			WeaponLists[3].gameObject.renderer.enabled = false;
			WeaponLists[6].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			CurrentWeapon = 0;
			weaponEquipped = false;
			// Turns the player's collision back on, which On_ButtonPress relies on after disabling
			// it at the start of the exit button handler.
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
		}
	}

	private void onEnableMiniGun(){
		// Shows the slot 0 mesh and its minigun_part1 child and hides the other meshes; the shoot
		// button becomes usable.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = true;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[0].gameObject.renderer.enabled = true;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = true;
			}
			WeaponLists[1].gameObject.renderer.enabled = false;
			WeaponLists[2].gameObject.renderer.enabled = false;
			WeaponLists[3].gameObject.renderer.enabled = false;
			WeaponLists[6].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
		}
	}
	public void onSelectMiniGun (dfControl ignore, dfMouseEventArgs args)
	{
		// The chime plays on any instance; the weapon change happens only on PlayerMain.
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		if (this.gameObject.name == "PlayerMain") {
			CurrentWeapon = 0;
			weaponEquipped = true;
			onEnableMiniGun();
			animation.CrossFade("WeaponIdle");
		}
	}
	public void onSelectFist (dfControl ignore, dfMouseEventArgs args)
	{
		// Same effect as disableWeapons followed by the plain idle clip.
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		if (this.gameObject.name == "PlayerMain") {
			disableWeapons();
			animation.CrossFade("IdleC");
			CurrentWeapon = 0;
			weaponEquipped = false;
		}
	}
	private void onSetFist(){
		// Asks the player object to hide its weapons, which on PlayerMain runs the private
		// hideWeapons through SendMessage.
		player.SendMessage("hideWeapons");
	}
	private void onEnableShotgun(){
		// Shows the slot 6 mesh and its minigun_part1 child; both the slot 0 and slot 6 HUDs are
		// turned on.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = true;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[0].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			WeaponLists[1].gameObject.renderer.enabled = false;
			WeaponLists[2].gameObject.renderer.enabled = false;
			WeaponLists[3].gameObject.renderer.enabled = false;
			WeaponLists[6].gameObject.renderer.enabled = true;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = true;
			}
		}
	}
	public void onSelectShotgun (dfControl ignore, dfMouseEventArgs args)
	{
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		if (this.gameObject.name == "PlayerMain") {
			onEnableShotgun();
			animation.CrossFade("WeaponIdle");
			// The shotgun lives in slot 6, so LaunchWeapon fires index 6.
			CurrentWeapon = 6;
			weaponEquipped = true;
		}
	}
	private void onEnableRocket(){
		// Shows only the slot 1 mesh, with the HUDs of slots 0 and 1 on.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = true;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[0].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			WeaponLists[1].gameObject.renderer.enabled = true;
			WeaponLists[2].gameObject.renderer.enabled = false;
			WeaponLists[3].gameObject.renderer.enabled = false;
			WeaponLists[6].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
		}
	}
	public void onSelectRocket (dfControl ignore, dfMouseEventArgs args)
	{
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
			CurrentWeapon = 1;
		}
		if (this.gameObject.name == "PlayerMain") {
			onEnableRocket();
			animation.CrossFade("WeaponIdle");
			// Slot 1 is fired by the shoot button from now on.
			CurrentWeapon = 1;
			weaponEquipped = true;
		}
	}
	private void onEnableMiniRocket(){
		// Shows only the slot 3 mesh, with the HUDs of slots 0 and 3 on.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = true;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[0].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			WeaponLists[1].gameObject.renderer.enabled = false;
			WeaponLists[2].gameObject.renderer.enabled = false;
			WeaponLists[3].gameObject.renderer.enabled = true;
			WeaponLists[6].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
		}
	}
	public void onSelectMiniRocket (dfControl ignore, dfMouseEventArgs args)
	{
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		if (this.gameObject.name == "PlayerMain") {
			onEnableMiniRocket();
			animation.CrossFade("WeaponIdle");
			CurrentWeapon = 3;
			weaponEquipped = true;
		}
	}
	private void onEnableM79(){
		// Shows only the slot 2 mesh, with the HUDs of slots 0 and 2 on; onSelectM79 then selects
		// slot 2.
		if (this.gameObject.name == "PlayerMain") {
			if(ShootButton != null)
				ShootButton.gameObject.active = true;
			WeaponLists[0].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[1].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[2].gameObject.GetComponent<WeaponLauncher>().ShowHUD = true;
			WeaponLists[3].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[6].gameObject.GetComponent<WeaponLauncher>().ShowHUD = false;
			WeaponLists[0].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[0].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
			WeaponLists[1].gameObject.renderer.enabled = false;
			WeaponLists[2].gameObject.renderer.enabled = true;
			WeaponLists[3].gameObject.renderer.enabled = false;
			WeaponLists[6].gameObject.renderer.enabled = false;
			foreach(Transform t in WeaponLists[6].gameObject.transform){
				if(t.name == "minigun_part1")
					t.renderer.enabled = false;
			}
		}
	}
	public void onSelectM79 (dfControl ignore, dfMouseEventArgs args)
	{
		if (!AudioController.IsPlaying("MarkerEnter")) {
			AudioController.Play("MarkerEnter");
		}
		if (this.gameObject.name == "PlayerMain") {
			onEnableM79();
			animation.CrossFade("WeaponIdle");
			CurrentWeapon = 2;
			weaponEquipped = true;
		}
	}


	// JOYSTICK
	
	
	void On_ButtonPress (string buttonName)
	{
		// weapon buttons
		
		if (weaponEquipped && buttonName == "ShootButton" && this.gameObject.name == "PlayerMain") {
			// call LaunchWeapon
			LaunchWeapon (CurrentWeapon);
		}
		
		// Boarding needs a registered trigger, and that trigger's name picks the vehicle. Each
		// branch clears the trigger, records the cVehicle key and calls the matching onActivate
		// method. Ground vehicles also set cancelKinematic, so an OutOfVehicle coroutine still
		// waiting for this vehicle will not make it kinematic.
		if (buttonName == "EnterVehicleButton" && canInteract == true) {
			// disable weapons if on fist
			onSetFist();
			// The boat path turns on the water bounds and clears currentVehicle, because boat
			// input goes to Boat, not to a VehicleControl child.
			if (CurrentTriggerName == "BoatTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					if (WaterCollBounds != null) {
						WaterCollBounds.active = true;
					}
					currentVehicle = null;
					cVehicle = "Boat";
					onActivateBoat1();	
				}
			}
			// The helicopter also clears currentVehicle; its input goes to Helicopter.
			if (CurrentTriggerName == "HelliTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					currentVehicle = null;
					canInteract = false;
					cVehicle = "Helicopter";
					onActivateHelicopter();	
				}
			}
			if (CurrentTriggerName == "IceCreamVanTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "IceCreamVan";
					onActivateIceCreamVan();	
				}
			}
			if (CurrentTriggerName == "BusTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "Bus";
					onActivateBus();	
				}
			}
			if (CurrentTriggerName == "TruckBTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "TruckB";
					onActivateTruckB();	
				}
			}
			if (CurrentTriggerName == "VanTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "Van";
					onActivateVan();	
				}
			}
			// The key Car1 differs from the scene name Idle Car that onActivateCar1 and
			// onSetCurrentVehicle look for.
			if (CurrentTriggerName == "CarTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "Car1";
					onActivateCar1();	
				}
			}
			if (CurrentTriggerName == "BikeTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "MotorCycle";
					onActivateBike1();	
				}
			}
			if (CurrentTriggerName == "QuadBikeTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "QuadBike";
					onActivateQuadBike();	
				}
			}
			if (CurrentTriggerName == "BikeCrossTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "BikeCross";
					onActivateBikeCross();
				}
			}
			if (CurrentTriggerName == "BikeScooterTrigger") {
				if (EnterVehicleButton != null) {
					EnterVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					cancelKinematic = true;
					cVehicle = "BikeScooter";
					onActivateBikeScooter();	
				}
			}
			// Cancels any pending respawn timer for the vehicle just boarded, so a quick re-entry
			// is not reset by the timer from the last exit. Example: leave the van, get back in
			// within 5 seconds, and the Van handle is cancelled.
			cancelRespawnLastVehicle(cVehicle);
		}
		
		// Exiting requires that no trigger is registered. Collision is turned off first, and every
		// exit path turns it back on, and the player object is told to show its weapon bar.
		if (buttonName == "ExitVehicleButton" && canInteract == false) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.SendMessage("showWeapons");
			// Boat and helicopter are checked first and return, since currentVehicle is null for
			// both.
			if (inBoat) {
				if (ExitVehicleButton != null) {
					ExitVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					if (WaterCollBounds != null) {
						WaterCollBounds.active = false;
					}
					onExitBoat1();
				}
				return;
			}
			if (inHelicopter) {
				if (ExitVehicleButton != null) {
					ExitVehicleButton.active = false;
					CurrentTriggerName = string.Empty;
					canInteract = false;
					onExitHelicopter();
				}
				return;
			}
			// The scene names Idle Car, Bike and Quad Bike are matched here, not the cVehicle
			// keys. After each exit, cancelKinematic is cleared and OutOfVehicle is given 10
			// seconds before GlobalControl makes the vehicle kinematic.
			if (currentVehicle != null) {
				// 7
				if (currentVehicle.name == "IceCreamVan") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitIceCreamVan();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 5
				if (currentVehicle.name == "Bus") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitBus();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 3
				if (currentVehicle.name == "TruckB") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitTruckB();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 6
				if (currentVehicle.name == "Van") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitVan();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 1
				if (currentVehicle.name == "Idle Car") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitVehicle();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 2
				if (currentVehicle.name == "Bike") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitBike();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 4
				if (currentVehicle.name == "Quad Bike") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitQuadBike();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 10
				if (currentVehicle.name == "BikeCross") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitBikeCross();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
				// 11
				if (currentVehicle.name == "BikeScooter") {
					if (ExitVehicleButton != null) {
						ExitVehicleButton.active = false;
						CurrentTriggerName = string.Empty;
						canInteract = false;
						onExitBikeScooter();
						cancelKinematic = false;
						StartCoroutine(OutOfVehicle());
					}
				}
			}
		}
		
		
	}
	
	void On_JoystickMoveEnd (MovingJoystick move)
	{
		
		// Only the ControlsGame instance forwards the left drive stick release; ground vehicles
		// also switch their brake lights off here.
		if (this.gameObject.name == "ControlsGame" && move.joystickName == "LDriveJoystick") {
			if (inBoat && Boat != null) {
				Boat.SendMessage("OnLeftJoystickUp");
			}
			if (inHelicopter && Helicopter != null) {
				Helicopter.SendMessage("OnLeftJoystickUp");
			}
			if (inVehicle && currentVehicle != null) {
				if (BreakLightL != null)
					BreakLightL.renderer.enabled = false;	
				if (BreakLightR != null)
					BreakLightR.renderer.enabled = false;
				currentVehicle.SendMessage("OnLeftJoystickUp");
			}
		}
		// The right-stick release goes to the helicopter and boat from any instance that receives
		// it.
		if (move.joystickName == "RDriveJoystick") {
			if (inHelicopter && Helicopter != null) {
				Helicopter.SendMessage("OnRightJoystickUp");
			}
			if (inBoat && Boat != null) {
				Boat.SendMessage("OnRightJoystickUp");
			}
		}
		// When the player stick is released, PlayerMain settles into swim, weapon idle or plain
		// idle; the weapon idle needs a weapon and no reload.
		if (this.gameObject.name == "PlayerMain" && move.joystickName == "LPlayerjoystick") {
			if (bSwimming) {
				animation.CrossFade("SwimC");
			}
			if (!bSwimming) {
				if (weaponEquipped && !reloading) {
					animation.CrossFade("WeaponIdle");
				} else {
					animation.CrossFade("IdleC");		
				}
			}
		}
	}
	
	void On_JoystickMove (MovingJoystick move)
	{

		// The left drive stick is handled only by ControlsGame and goes to the boat, helicopter or
		// ground vehicle, whichever flag is set.
		if (this.gameObject.name == "ControlsGame") {
			if (move.joystickName == "LDriveJoystick") {
				if (inBoat && Boat != null) {
					Boat.SendMessage("OnMoveLeftJoystickX", move.joystickAxis.x);
					Boat.SendMessage("OnMoveLeftJoystickY", move.joystickAxis.y);
				}
				if (inHelicopter && Helicopter != null) {
					Helicopter.SendMessage("OnMoveLeftJoystickX", move.joystickAxis.x);
					Helicopter.SendMessage("OnMoveLeftJoystickY", move.joystickAxis.y);
				}
			
				if (inVehicle && currentVehicle != null) {
					// The brake lights come on when the stick is pulled back with little sideways
					// input: y below 0 and abs(x) at most 0.5. Example: (0.3, -0.8) lights them
					// and (0.7, -0.8) does not.
					if (move.joystickAxis.y < 0 && Mathf.Abs(move.joystickAxis.x) <= 0.5f) {
						if (currentVehicle.name == "Idle Car") {
							BreakLightL.renderer.enabled = true;
							BreakLightR.renderer.enabled = true;
						}
						if (currentVehicle.name == "Bike") {
							BreakLightBike.renderer.enabled = true;
						}
					} else {
						if (currentVehicle.name == "Idle Car") {
							BreakLightL.renderer.enabled = false;
							BreakLightR.renderer.enabled = false;
						}
						if (currentVehicle.name == "Bike") {
							BreakLightBike.renderer.enabled = false;
						}
					}
					// Both axes are sent every move in the -1 to 1 range the joystick reports, X
					// before Y.
					currentVehicle.SendMessage("OnMoveLeftJoystickX", move.joystickAxis.x);
					currentVehicle.SendMessage("OnMoveLeftJoystickY", move.joystickAxis.y);
				}
			}
		}
		// Right stick: the helicopter and boat take it directly; ground vehicles pass it to
		// DrivingCam or, with inTruck set, to TruckCam.
		if (move.joystickName == "RDriveJoystick") {
			if (inBoat && Boat != null) {
				Boat.SendMessage("OnMoveRightJoystickX", move.joystickAxis.x);
				Boat.SendMessage("OnMoveRightJoystickY", move.joystickAxis.y);
			}
			if (inHelicopter && Helicopter != null) {
				Helicopter.SendMessage("OnMoveRightJoystickX", move.joystickAxis.x);
				Helicopter.SendMessage("OnMoveRightJoystickY", move.joystickAxis.y);
			}
		
			if (inVehicle && inTruck == false && currentVehicle != null) {
				DrivingCam.SendMessage("OnMoveRightJoystickX", move.joystickAxis.x);
				DrivingCam.SendMessage("OnMoveRightJoystickY", move.joystickAxis.y);
			}
			if (inVehicle && inTruck == true && currentVehicle != null) {
				TruckCam.SendMessage("OnMoveRightJoystickX", move.joystickAxis.x);
				TruckCam.SendMessage("OnMoveRightJoystickY", move.joystickAxis.y);
			}
		}
		if (this.gameObject.name == "PlayerMain" && move.joystickName == "LPlayerjoystick") {
			// Player stick: abs(y) above 0 and below 0.6 walks, and 0.6 or more runs. Example: y =
			// 0.4 walks and y = -0.9 runs. A move with y exactly 0 leaves the current clip
			// playing.
			if (Mathf.Abs (move.joystickAxis.y) > 0 && Mathf.Abs (move.joystickAxis.y) < 0.6) {
				if (bSwimming) {
					animation.CrossFade("SwimC");
				}
				if (!bSwimming) {
					if (weaponEquipped) {
						animation.CrossFade("WeaponWalk");
					} else {
						animation.CrossFade("WalkC");
					}
				}
			} else if (Mathf.Abs (move.joystickAxis.y) >= 0.6) {
				if (bSwimming) {
					animation.CrossFade("SwimC");
				}
				if (!bSwimming) {
					if (weaponEquipped && !reloading) {
						animation.CrossFade("WeaponRun");
					} else {
						animation.CrossFade("RunC");
					}
				}
			}
		}
	}
	

	

	
	void onActivateBoat1(){
		// Hides the parked boat, activates the VehicleControl child named Boat and boards it.
		// onEnterBoat1 is called once for each child with that name.
		if (BoatT != null) {
			BoatT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				if (t.name == "Boat") {
					t.active = true;
					onEnterBoat1();
				}
			}
		}
	}
	
	void onActivateHelicopter(){
		if (HellicopterT != null) {
			HellicopterT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				if (t.name == "Helicopter") {
					t.active = true;
					onEnterHelicopter();
				}
			}
		}
		// The helicopter marker that StartHelliMission showed is hidden once the helicopter is
		// boarded.
		GameObject heliMarker = GameObject.Find("HelicopterMarker");
		if(heliMarker != null)
			heliMarker.active = false;
	}

	/// <summary>
	/// The activators share one shape: hide the parked copy, activate the matching VehicleControl
	/// child and call its onEnter method.
	/// </summary>
	void onActivateBus(){
		if (BusT != null) {
			BusT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 5
				if (t.name == "Bus") {
					t.active = true;
					onEnterBus();
				}
			}
		}
	}
	void onActivateBikeScooter(){
		if (BikeScooterT != null) {
			BikeScooterT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 11
				if (t.name == "BikeScooter") {
					t.active = true;
					onEnterBikeScooter();
				}
			}
		}
	}
	void onActivateIceCreamVan(){
		if (IceCreamVanT != null) {
			IceCreamVanT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 7
				if (t.name == "IceCreamVan") {
					t.active = true;
					onEnterIceCreamVan();
				}
			}
		}
	}

	void onActivateTruckB(){
		if (TruckBT != null) {
			TruckBT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 3
				if (t.name == "TruckB") {
					t.active = true;
					onEnterTruckB();
				}
			}
		}
	}
	void onActivateVan(){
		if (VanT != null) {
			VanT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 6
				if (t.name == "Van") {
					t.active = true;
					onEnterVan();
				}
			}
		}
	}
	/// <summary>
	/// The Car1 key boards the child named Idle Car.
	/// </summary>
	void onActivateCar1(){
		if (car1T != null) {
			car1T.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 1
				if (t.name == "Idle Car") {
					t.active = true;
					onEnterVehicle();
				}
			}
		}
	}

	void onActivateQuadBike(){
		if (quadBikeT != null) {
			quadBikeT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 4
				if (t.name == "Quad Bike") {
					t.active = true;
					onEnterQuadBike();
				}
			}
		}
	}
	void onActivateBikeCross(){
		if (BikeCrossT != null) {
			BikeCrossT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 10
				if (t.name == "BikeCross") {
					t.active = true;
					onEnterBikeCross();
				}
			}
		}
	}
	/// <summary>
	/// The MotorCycle key boards the child named Bike.
	/// </summary>
	void onActivateBike1(){
		if (motorCycleT != null) {
			motorCycleT.active = false;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 2
				if (t.name == "Bike") {
					t.active = true;
					onEnterBike1();
				}
			}
		}
	}
	void onDeActivateBoat1(){
		// Called by the boat's respawn timer. The parked boat is shown again only if the player is
		// in Block5 by then; otherwise onSetCurrentLocation shows it on the next visit, because
		// cVehicle is no longer Boat.
		if (CurrentLocation == "Block5" && BoatT != null) {
			BoatT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				if (t.name == "Boat") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateHelicopter(){
		// The helicopter's parked copy belongs to Block3.
		if (CurrentLocation == "Block3" && HellicopterT != null) {
			HellicopterT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				if (t.name == "Helicopter") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateBikeScooter(){
		// The scooter and the bus both belong to Block8.
		if (CurrentLocation == "Block8" && BikeScooterT != null) {
			BikeScooterT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 11
				if (t.name == "BikeScooter") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateBus(){
		if (CurrentLocation == "Block8" && BusT != null) {
			BusT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 5
				if (t.name == "Bus") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateIceCreamVan(){
		// The ice-cream van belongs to Block7.
		if (CurrentLocation == "Block7" && IceCreamVanT != null) {
			IceCreamVanT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 7
				if (t.name == "IceCreamVan") {
					t.active = false;
				}
			}
		}
	}

	void onDeActivateTruckB(){
		// The truck belongs to Block6.
		if (CurrentLocation == "Block6" && TruckBT != null) {
			TruckBT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 3
				if (t.name == "TruckB") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateVan(){
		// The van belongs to Block2.
		if (CurrentLocation == "Block2" && VanT != null) {
			VanT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 6
				if (t.name == "Van") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateCar1(){
		// The car and the motorcycle both belong to Block1.
		if (CurrentLocation == "Block1" && car1T != null) {
			car1T.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 1
				if (t.name == "Idle Car") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateQuadBike(){
		// The quad bike shares Block5 with the boat.
		if (CurrentLocation == "Block5" && quadBikeT != null) {
			quadBikeT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 4
				if (t.name == "Quad Bike") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateBikeCross(){
		// The cross bike belongs to Block4.
		if (CurrentLocation == "Block4" && BikeCrossT != null) {
			BikeCrossT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 10
				if (t.name == "BikeCross") {
					t.active = false;
				}
			}
		}
	}
	void onDeActivateBike1(){
		if (CurrentLocation == "Block1" && motorCycleT != null) {
			motorCycleT.active = true;
		}
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				// 2
				if (t.name == "Bike") {
					t.active = false;
				}
			}
		}
	}
	void onEnterBoat1(){
		// Boat boarding sets inBoat and keeps inVehicle false, so stick input goes to Boat. There
		// is no door coroutine: the player is parented and hidden, the boat is enabled, BoatCam
		// turns on and the driving controls appear straight away.
		cVehicle = "Boat";
		canInteract = false;
		inVehicle = false;
		inHelicopter = false;
		inBoat = true;
		OnHidePlayerControls();
		if (player != null && BoatParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			player.transform.parent = BoatParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = BoatParent.transform.position.x;
			playerPosition.y = BoatParent.transform.position.y - 1f;
			playerPosition.z = BoatParent.transform.position.z;
			playerRotation.x = BoatParent.transform.rotation.x;
			playerRotation.y = BoatParent.transform.rotation.y;
			playerRotation.z = BoatParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = BoatParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
		}
		// inBoat has just been set, so enableBoat is sent whenever Boat is assigned.
		if (inBoat == true && Boat != null) {
			Boat.SendMessage("enableBoat");
		}
		// The yacht mesh is switched on when boarding; onSetCurrentLocation switches it off when
		// the player is reported in Block5 on foot.
		foreach (Transform t in VehicleControl.transform) {
			if (t != null) {
				if (t.name == "Boat") {
					foreach (Transform tt in t.transform) {
						if (tt.name == "yatch") {
							tt.renderer.active = true;
						}
					}
				}
			}
		}
		// The boat marker from StartBoatMission is hidden once the boat is boarded.
		GameObject boat = GameObject.Find("BoatMarker");
		if (boat != null) {
			boat.active = false;
		}
		PlayerCam.active = false;
		DrivingCam.active = false;
		TruckCam.active = false;
		BoatCam.active = true;
		HelliCam.active = false;
		// With inBoat set, only the left drive stick appears, and boost, flip, brake and horn stay
		// hidden.
		OnShowDrivingControls();
	}
	void onEnableBoatTrigger(){
		// Walks TrafficAndPeds through Block5, Dynamics and Boat to BoatTrigger and turns that
		// trigger on. The boat's respawn timer calls this so the boat can be boarded again.
		foreach(Transform t in TrafficAndPeds.transform){
			if(t.name == "Block5"){
				foreach(Transform tt in t.transform){
					if(tt.name == "Dynamics"){
						foreach(Transform ttt in tt.transform){
							if(ttt.name == "Boat"){
								foreach(Transform tttt in ttt.transform){
									if(tttt.name == "BoatTrigger"){
										tttt.active = true;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	void onDisableBoatTrigger(){
		// Turns the same BoatTrigger off, so the boat cannot be boarded again before its respawn
		// timer fires.
		if(TrafficAndPeds != null){
			foreach(Transform t in TrafficAndPeds.transform){
				if(t != null && t.name == "Block5"){
					foreach(Transform tt in t.transform){
						if(tt.name == "Dynamics"){
							foreach(Transform ttt in tt.transform){
								if(ttt.name == "Boat"){
									foreach(Transform tttt in ttt.transform){
										if(tttt.name == "BoatTrigger"){
											tttt.active = false;
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	void onExitBoat1(){
		// Boat exit takes no coroutine: the trigger is disabled, the boat is told disableBoat
		// while inBoat is still true, and the player is placed, restored and switched to player
		// mode in the same call.
		onDisableBoatTrigger();
		if (BoatT != null) {
			BoatT.active = false;
		}
		if (inBoat == true && Boat != null) {
			Boat.SendMessage("disableBoat");
		}
		canInteract = false;
		inVehicle = false;
		inHelicopter = false;
		inBoat = true;
		OnHideDrivingControls();
		
		if (player != null && BoatParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			// Example: anchor at (5, 1, 0) puts the player at (3.6, 0.2, 0).
			playerPosition.x = BoatParent.transform.position.x - 1.4f;
			playerPosition.y = BoatParent.transform.position.y-0.8f;
			playerPosition.z = BoatParent.transform.position.z;
			playerRotation.x = BoatParent.transform.rotation.x;
			playerRotation.y = BoatParent.transform.rotation.y;
			playerRotation.z = BoatParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = BoatParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			DrivingCam.active = false;
			TruckCam.active = false;
			HelliCam.active = false;
			BoatCam.active = false;
			// Unlike the ground vehicles, the boat hands control back at once, including
			// SwitchToPlayerMode to GlobalControl and the traffic wake-up.
			if (GlobalControl != null) {
				GlobalControl.SendMessage("SwitchToPlayerMode");
			}
			OnShowPlayerControls();
			inBoat = false;
			foreach(Transform t in TrafficAndPeds.transform){
				if(t != null){
					foreach(Transform tt in t.transform){
						if(tt.name == "Vehicles"){
							foreach(Transform ttt in tt.transform){
								if(ttt != null)
									ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
							}
						}
					}
				}
			}
			Quaternion cRot = new Quaternion();
			cRot.x = 0f;
			cRot.y = player.transform.rotation.y;
			cRot.z = 0;
			player.transform.rotation = cRot;
			player.animation.CrossFade("IdleC");
		}
	}
	
	void onEnterHelicopter(){
		// Helicopter boarding sets inHelicopter and keeps inVehicle false. The player is parented
		// and hidden, the helicopter is enabled, its HeliSounds child is turned on and played, and
		// HelliCam takes over.
		cVehicle = "Helicopter";
		canInteract = false;
		inVehicle = false;
		inHelicopter = true;
		OnHidePlayerControls();

		if (player != null && HellicopterParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			player.transform.parent = HellicopterParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = HellicopterParent.transform.position.x;
			playerPosition.y = HellicopterParent.transform.position.y-1f;
			playerPosition.z = HellicopterParent.transform.position.z;
			playerRotation.x = HellicopterParent.transform.rotation.x;
			playerRotation.y = HellicopterParent.transform.rotation.y;
			playerRotation.z = HellicopterParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = HellicopterParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.Play("EnterCarC");
		}
		// inHelicopter has just been set, so enableHelicopter is sent whenever Helicopter is
		// assigned.
		if (inHelicopter == true && Helicopter != null) {
			Helicopter.SendMessage("enableHelicopter");
		}
		foreach(Transform t in Helicopter.transform){
			if(t.gameObject.name == "HeliSounds"){
				t.gameObject.active = true;
				t.gameObject.audio.Play();
			}
		}
		PlayerCam.active = false;
		DrivingCam.active = false;
		TruckCam.active = false;
		HelliCam.active = true;
		// With inHelicopter set, both drive sticks appear, while boost, flip, brake and horn stay
		// hidden.
		OnShowDrivingControls();
		
	}
	
	void onExitHelicopter(){
		// inHelicopter stays true here so that OutOfHelicopter still sends disableHelicopter; the
		// coroutine clears it a second later.
		canInteract = false;
		inVehicle = false;
		inHelicopter = true;
		OnHideDrivingControls();

		if (player != null && HellicopterParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			// The player is dropped exactly at the anchor position, with no offset.
			playerPosition.x = HellicopterParent.transform.position.x;
			playerPosition.y = HellicopterParent.transform.position.y;
			playerPosition.z = HellicopterParent.transform.position.z;
			playerRotation.x = HellicopterParent.transform.rotation.x;
			playerRotation.y = HellicopterParent.transform.rotation.y;
			playerRotation.z = HellicopterParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = HellicopterParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			foreach (Renderer r in player.GetComponentsInChildren<Renderer>()) {
				r.enabled = true;
			}
			StartCoroutine(OutOfHelicopter());
		}
		
	}
	
	IEnumerator OutOfHelicopter(){
		// The helicopter is disabled at once, the player crossfades to running, and control
		// returns after 1 second. The idle clip follows one second after that.
		if (inHelicopter == true && Helicopter != null) {
			Helicopter.SendMessage("disableHelicopter");
		}
		player.animation.CrossFade("RunC");
		yield return new WaitForSeconds(1f);
		DrivingCam.active = false;
		TruckCam.active = false;
		HelliCam.active = false;
		if (GlobalControl != null) {
			GlobalControl.SendMessage("SwitchToPlayerMode");
		}
		OnShowPlayerControls();
		inHelicopter = false;
		foreach(Transform t in TrafficAndPeds.transform){
			if(t != null){
				foreach(Transform tt in t.transform){
					if(tt.name == "Vehicles"){
						foreach(Transform ttt in tt.transform){
							if(ttt != null)
								ttt.SendMessage("onResumePlayer",SendMessageOptions.DontRequireReceiver);
						}
					}
				}
			}
		}
		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
		// fixed glitch for animation
		yield return new WaitForSeconds(1f);
		player.animation.CrossFade("IdleC");
	}
	void onEnterQuadBike(){
		// Bikes skip the door coroutine: changeVehicle is sent at once, the player stays visible
		// and collision is turned off; the DriveBike clip replaces the car entry clip.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","QuadBike");
		}
		if (player != null && playerQuadParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.transform.parent = playerQuadParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = playerQuadParent.transform.position.x;
			playerPosition.y = playerQuadParent.transform.position.y - 1f;
			playerPosition.z = playerQuadParent.transform.position.z;
			playerRotation.x = playerQuadParent.transform.rotation.x;
			playerRotation.y = playerQuadParent.transform.rotation.y;
			playerRotation.z = playerQuadParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerQuadParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.CrossFade("DriveBike");
		}
	}
	void onEnterBikeScooter(){
		// Scooter version of the bike entry, with the BikeScooter key and ScooterBikeParent.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","BikeScooter");
		}
		if (player != null && ScooterBikeParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.transform.parent = ScooterBikeParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = ScooterBikeParent.transform.position.x;
			playerPosition.y = ScooterBikeParent.transform.position.y - 1f;
			playerPosition.z = ScooterBikeParent.transform.position.z;
			playerRotation.x = ScooterBikeParent.transform.rotation.x;
			playerRotation.y = ScooterBikeParent.transform.rotation.y;
			playerRotation.z = ScooterBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = ScooterBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.CrossFade("DriveBike");
		}
	}
	
	void onEnterBikeCross(){
		// Cross-bike version of the bike entry, with the BikeCross key and CrossBikeParent.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","BikeCross");
		}
		if (player != null && CrossBikeParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.transform.parent = CrossBikeParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = CrossBikeParent.transform.position.x;
			playerPosition.y = CrossBikeParent.transform.position.y - 1f;
			playerPosition.z = CrossBikeParent.transform.position.z;
			playerRotation.x = CrossBikeParent.transform.rotation.x;
			playerRotation.y = CrossBikeParent.transform.rotation.y;
			playerRotation.z = CrossBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = CrossBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.CrossFade("DriveBike");
		}
	}
	void onEnterBike1(){
		// Motorcycle entry: the key sent is MotorCycle, while the scene child is named Bike.
		canInteract = false;
		inVehicle = true;
		OnHidePlayerControls();
		
		if (GlobalControl != null) {
			GlobalControl.SendMessage("changeVehicle","MotorCycle");
		}
		if (player != null && playerBikeParent != null) {
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = false;
			}
			player.transform.parent = playerBikeParent.transform;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = playerBikeParent.transform.position.x;
			playerPosition.y = playerBikeParent.transform.position.y - 1f;
			playerPosition.z = playerBikeParent.transform.position.z;
			playerRotation.x = playerBikeParent.transform.rotation.x;
			playerRotation.y = playerBikeParent.transform.rotation.y;
			playerRotation.z = playerBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			player.animation.CrossFade("DriveBike");
		}
	}
	
	IEnumerator OutOfVehicle(){
		// The name is read before the wait because SwitchToPlayerMode clears currentVehicle during
		// those 10 seconds. The callers start this coroutine only inside a currentVehicle != null
		// branch.
		string vName = currentVehicle.name;
		yield return new WaitForSeconds(10f);
		if (GlobalControl != null) {
			// A boarding during the wait sets cancelKinematic, and the coroutine then ends without
			// touching the vehicle.
			if(cancelKinematic == true)
				yield break;
			GlobalControl.SendMessage("SetVehicleKinematic",vName);
		}
	}
	void onExitQuadBike(){
		// Quad exit uses the bike pattern: the player stays visible, and OffOfBike gives control
		// back after 1 second.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		player.animation.Play("GetOutOfCar");
		if (player != null && playerQuadParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			// Example: anchor at (0, 1, 0) puts the player at (-2.5, 0, 0).
			playerPosition.x = playerQuadParent.transform.position.x - 2.5f;
			playerPosition.y = playerQuadParent.transform.position.y-1f;
			playerPosition.z = playerQuadParent.transform.position.z;
			playerRotation.x = playerQuadParent.transform.rotation.x;
			playerRotation.y = playerQuadParent.transform.rotation.y;
			playerRotation.z = playerQuadParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerQuadParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			StartCoroutine(OffOfBike());
		}		
	}
	void onExitBike(){
		// Motorcycle exit, with the player set 1.5 to the side along X and 2 down.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		player.animation.Play("GetOutOfCar");
		if (player != null && playerBikeParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = playerBikeParent.transform.position.x - 1.5f;
			playerPosition.y = playerBikeParent.transform.position.y-2f;
			playerPosition.z = playerBikeParent.transform.position.z;
			playerRotation.x = playerBikeParent.transform.rotation.x;
			playerRotation.y = playerBikeParent.transform.rotation.y;
			playerRotation.z = playerBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = playerBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			StartCoroutine(OffOfBike());
		}
	}
	void onExitBikeScooter(){
		// Scooter exit, with the player set 2.5 to the side and 2.5 down.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		player.animation.Play("GetOutOfCar");
		if (player != null && ScooterBikeParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = ScooterBikeParent.transform.position.x - 2.5f;
			playerPosition.y = ScooterBikeParent.transform.position.y-2.5f;
			playerPosition.z = ScooterBikeParent.transform.position.z;
			playerRotation.x = ScooterBikeParent.transform.rotation.x;
			playerRotation.y = ScooterBikeParent.transform.rotation.y;
			playerRotation.z = ScooterBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = ScooterBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			StartCoroutine(OffOfBike());
		}
	}
	void onExitBikeCross(){
		// Cross-bike exit, with the player set 2 to the side and 2 down.
		if (currentVehicle != null) {
			currentVehicle.SendMessage("OnFlipVehicle");
		}
		inVehicle = true;
		OnHideDrivingControls();
		if (GlobalControl != null) {
			GlobalControl.SendMessage("DisableVehicle");
		}
		player.animation.Play("GetOutOfCar");
		if (player != null && CrossBikeParent != null) {
			player.transform.parent = null;
			Vector3 playerPosition = new Vector3();
			Quaternion playerRotation = new Quaternion();
			Vector3 forwardVector = Vector3.zero;
			playerPosition.x = CrossBikeParent.transform.position.x - 2f;
			playerPosition.y = CrossBikeParent.transform.position.y-2f;
			playerPosition.z = CrossBikeParent.transform.position.z;
			playerRotation.x = CrossBikeParent.transform.rotation.x;
			playerRotation.y = CrossBikeParent.transform.rotation.y;
			playerRotation.z = CrossBikeParent.transform.rotation.z;
			player.transform.position = playerPosition;
			player.transform.rotation = playerRotation;
			forwardVector = CrossBikeParent.transform.forward;
			player.transform.rotation = Quaternion.LookRotation(-forwardVector);
			if (reflektor != null) {
				SirenOn = false;
				foreach (Transform t in reflektor.transform) {
					t.active = false;
				}
			}
			if (AudioController.IsPlaying ("Siren")) {
				AudioController.Stop ("Siren");
			}
			foreach (Collider c in player.GetComponentsInChildren<CharacterController>()) {
				c.enabled = true;
			}
			StartCoroutine(OffOfBike());
		}
	}
	public void onInteractEnter(string tName){
		// enabled enter control
		if (CurrentTriggerName == string.Empty) {
			// The first trigger wins. Example: stepping into CarTrigger and then BikeTrigger keeps
			// CarTrigger until onInteractLeave clears it. The enter button appears only when the
			// player is not in a ground vehicle or the helicopter.
			CurrentTriggerName = tName;
			canInteract = true;
			if (EnterVehicleButton != null && inVehicle == false && inHelicopter == false) {
				EnterVehicleButton.active = true;
			}
		}
	}
	public void onInteractLeave(){
		// disable enter control
		CurrentTriggerName = string.Empty;
		// Any trigger's leave clears the registration, even if it was not the trigger being held.
		canInteract = false;
		if (EnterVehicleButton != null) {
			EnterVehicleButton.active = false;
			CurrentTriggerName = string.Empty;
		}
	}
	void onEnterWater(){
		// Any instance records the swim state for its own stick handlers; only PlayerMain shows
		// the splash.
		bSwimming = true;
		if(this.gameObject.name == "PlayerMain" && SurfaceSplash != null){
			SurfaceSplash.active = true;
		}
	}
	
	void onLeaveWater(){
		// Swimming ends on any instance; only PlayerMain hides the splash.
		bSwimming = false;
		if(this.gameObject.name == "PlayerMain" && SurfaceSplash != null){
			SurfaceSplash.active = false;
		}
	}
	
	void OnHideDrivingControls(){
		// Also drops the trigger registration, so being inside a trigger at that moment does not
		// leave the enter button usable.
		CurrentTriggerName = string.Empty;
		canInteract = false;
		if(EnterVehicleButton != null)
			EnterVehicleButton.active = false;
		if(ExitVehicleButton != null)
			ExitVehicleButton.active = false;
		if(BoostButton != null)
			BoostButton.active = false;
		if(FlipButton != null)
			FlipButton.active = false;
		if(BreakButton != null)
			BreakButton.active = false;
		if(HornButton != null)
			HornButton.active = false;
		if(SirenButton != null)
			SirenButton.active = false;
		if(this.gameObject != null){
			// The drive joysticks are direct children named LDriveJoystick and RDriveJoystick of
			// whichever object runs this.
			foreach(Transform t in this.gameObject.transform){
				if(t.name == "LDriveJoystick" || t.name == "RDriveJoystick"){
					t.gameObject.active = false;
				}
			}
		}
	}

	void OnSetPlayDialogue(int bPlaying){
		// bPlaying 1 marks the start of a dialogue and hides the weapons; any other value ends it,
		// shows every marker and the minimap and brings the weapon bar back on the player object.
		if (bPlaying == 1) {
			player.SendMessage("hideWeapons");
			PlayingDialogue = true;
		} else {
		PlayingDialogue = false;
		// Restores both active and renderer, undoing either way the markers were hidden in Start.
		foreach(Transform t in MissionMarkers.transform){
				t.active = true;
				t.renderer.enabled = true;
			}
			MiniMap.active = true;
			player.SendMessage ("showWeapons");
		}

		Quaternion cRot = new Quaternion();
		cRot.x = 0f;
		cRot.y = player.transform.rotation.y;
		cRot.z = 0;
		player.transform.rotation = cRot;
		// Runs after the marker loop, so for missions 10 and 11 the informant marker and HoodP end
		// up hidden even if the loop has just turned them on.
		if(missionNumber == 10 || missionNumber == 11){
			if(MissionMarkerInformant != null)
				MissionMarkerInformant.active = false;
			foreach(Transform t in VehicleControl.transform){
				if(t && t.name == "HoodP")
					t.active = false;
			}
		}
	}
	void OnShowDrivingControls(){
		// Clears the trigger registration and hides the player's shadow before showing the drive
		// controls that suit the vehicle.
		CurrentTriggerName = string.Empty;
		canInteract = false;
		if(pShadow != null)
			pShadow.renderer.enabled = false;
		if(this.gameObject != null){
			foreach(Transform t in this.gameObject.transform){
				// The boat gets only the left drive stick; everything else gets both.
				if(inBoat == true){
					if(t.name == "LDriveJoystick"){
						t.gameObject.active = true;
					}
				}else{
					if(t.name == "LDriveJoystick" || t.name == "RDriveJoystick"){
						t.gameObject.active = true;
					}
				}
			}
			// currentVehicle must already be set, as onSetCurrentVehicle does before calling this,
			// for the truck and van mission checks and the siren button to see the right name.
			if(onTruckMission == true && currentVehicle != null && currentVehicle.name == "TruckB"){
				StartCoroutine(ShowDropOffScreen());
			}
			if(onVanMission == true && currentVehicle != null && currentVehicle.name == "Van"){
				StartCoroutine(ShowDropOffScreen());
			}
		}
		if(EnterVehicleButton != null)
				EnterVehicleButton.active = false;
		if(ExitVehicleButton != null)
			ExitVehicleButton.active = true;
		// Air and water vehicles hide boost, flip, brake and horn; their mission flags show the
		// drop-off text instead.
		if(inHelicopter == true || inBoat == true){
			if(BoostButton != null)
				BoostButton.active = false;
			if(FlipButton != null)
				FlipButton.active = false;
			if(BreakButton != null)
				BreakButton.active = false;
			if(HornButton != null)
				HornButton.active = false;
			if(onHelicopterMission == true){
				StartCoroutine(ShowDropOffScreen());
			}
			if(onBoatMission == true){
				StartCoroutine(ShowDropOffScreen());
			}
		}else{
			if(BoostButton != null)
				BoostButton.active = true;
			if(FlipButton != null)
				FlipButton.active = true;
			if(BreakButton != null)
				BreakButton.active = true;
			if(HornButton != null)
				HornButton.active = true;
			// The siren button appears only for the vehicle named Idle Car.
			if(currentVehicle != null && currentVehicle.name == "Idle Car" && SirenButton != null){
				SirenButton.active = true;
			}
		}
	}
	
	IEnumerator ShowDropOffScreen(){
		// The text is shown for 10 seconds of scaled time, and only if a mission flag is still set
		// when the coroutine starts.
		if(onTruckMission == true || onVanMission == true || onHelicopterMission == true || onBoatMission == true){
			if(DropOffText != null){
				DropOffText.active = true;
			}
			yield return new WaitForSeconds(10.0f);
			if(DropOffText != null){
				DropOffText.active = false;
			}
		}
	}
	void OnHidePlayerControls(){
		// On PlayerMain the player joysticks belong to ControlsGame, so they are found through
		// GameObject.Find and hidden there.
		if(this.gameObject.name == "PlayerMain" && this.gameObject != null){
			CurrentTriggerName = string.Empty;
			canInteract = false;
			if(EnterVehicleButton != null)
				EnterVehicleButton.active = false;
			if(ExitVehicleButton != null)
				ExitVehicleButton.active = false;
			GameObject Controls = GameObject.Find("ControlsGame");
			foreach(Transform t in Controls.transform){
				if(t.name == "LPlayerjoystick" || t.name == "RPlayerjoystick"){
					t.gameObject.active = false;
				}
			}
		}
		// On ControlsGame the player joysticks are its own children.
		if(this.gameObject.name == "ControlsGame" && this.gameObject != null){
			CurrentTriggerName = string.Empty;
			canInteract = false;
			if(EnterVehicleButton != null)
				EnterVehicleButton.active = false;
			if(ExitVehicleButton != null)
				ExitVehicleButton.active = false;
			foreach(Transform t in this.gameObject.transform){
				if(t.name == "LPlayerjoystick" || t.name == "RPlayerjoystick"){
					t.gameObject.active = false;
				}
			}
		}
	}
	void OnShowPlayerControls(){
		// Does nothing during dialogue, so cutscenes keep the player camera off. Otherwise it
		// swaps back to PlayerCam, restores the shadow and shows any player joysticks under this
		// object.
		if (!PlayingDialogue) {

			CutsceneCamera.active = false;
			PlayerCam.active = true;
			if(pShadow != null)
				pShadow.renderer.enabled = true;
			if(this.gameObject != null){
				foreach(Transform t in this.gameObject.transform){
					if(t.name == "LPlayerjoystick" || t.name == "RPlayerjoystick"){
						t.gameObject.active = true;
					}
				}
			}
		}
	}
	void onSetCurrentVehicle(string currVehicle){
		// Markers are told the player is in a vehicle first; DontRequireReceiver skips markers
		// without that method.
		if(MissionMarkers != null){
			foreach(Transform t in MissionMarkers.transform){
				if(t != null)
					t.SendMessage("OnInVehicle",true, SendMessageOptions.DontRequireReceiver	);
			}
		}
		// The key is recorded even if it has no case below, for example Boat or Helicopter, which
		// only hide the player controls here.
		cVehicle = currVehicle;
		OnHidePlayerControls();
		// Each case maps the key to a scene name (Car1 to Idle Car, MotorCycle to Bike, QuadBike
		// to Quad Bike; the others keep their names), hides the parked copy, sets inVehicle and
		// shows the driving controls.
		switch (currVehicle) {
		case "IceCreamVan":
			// 7
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "IceCreamVan") {
					currentVehicle = t.gameObject;
				}
			}
			if (IceCreamVanT != null) {
				IceCreamVanT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "Bus":
			// 5
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "Bus") {
					currentVehicle = t.gameObject;
				}
			}
			if (BusT != null) {
				BusT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "TruckB":
			// 3
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "TruckB") {
					currentVehicle = t.gameObject;
				}
			}
			if (TruckBT != null) {
				TruckBT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "Van":
			// 6
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "Van") {
					currentVehicle = t.gameObject;
				}
			}
			if (VanT != null) {
				VanT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "Car1":
			// 1
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "Idle Car") {
					currentVehicle = t.gameObject;
				}
			}
			if (car1T != null) {
				car1T.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "MotorCycle":
			// 2
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "Bike") {
					currentVehicle = t.gameObject;
				}
			}
			if (motorCycleT != null) {
				motorCycleT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "QuadBike":
			// 4
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "Quad Bike") {
					currentVehicle = t.gameObject;
				}
			}
			if (quadBikeT != null) {
				quadBikeT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "BikeCross":
			// 10
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "BikeCross") {
					currentVehicle = t.gameObject;
				}
			}
			if (BikeCrossT != null) {
				BikeCrossT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		case "BikeScooter":
			// 11
			foreach (Transform t in VehicleControl.transform) {
				if (t.name == "BikeScooter") {
					currentVehicle = t.gameObject;
				}
			}
			if (BikeScooterT != null) {
				BikeScooterT.active = false;
			}
			inVehicle = true;
			OnShowDrivingControls();
			break;
		}
	}
	
	void SwitchToPlayerMode(){
		// The respawn must be scheduled before cVehicle is cleared, since it is read from that
		// key. The order of the flag resets below does not matter, because nothing reads them in
		// between.
		RespawnLastVehicle(cVehicle);
		cVehicle = string.Empty;
		OnHideDrivingControls();
		if(this.gameObject.name == "PlayerMain")
		{
		if (inVehicle == false && inHelicopter == false) {
			animation.Play("IdleC");
		}
		}
		// On PlayerMain the idle clip plays only if neither flag is still set at this point.
		OnShowPlayerControls();
		currentVehicle = null;
		inVehicle = false;
		inHelicopter = false;
		inBoat = false;
		// Markers are told the player is back on foot, the counterpart of onSetCurrentVehicle.
		foreach ( Transform t in MissionMarkers.transform){
			t.SendMessage("OnInVehicle",false, SendMessageOptions.DontRequireReceiver);
		}
	
	}
	
	/// <summary>
	/// Schedules the respawn after respawnDelay seconds (5 by default) on the vehicle's own handle.
	/// cancelRespawnLastVehicle must use the same keys. The boat also gets its trigger back here.
	/// </summary>
	void RespawnLastVehicle(string vName){
		// Boat and Helicopter are sent Respawn directly, while the ground vehicles go through
		// GlobalControl's RespawnVehicle with the same key. An empty or unknown key schedules
		// nothing. Each closure then calls the matching onDeActivate method, which re-shows the
		// parked copy only if the player is in that vehicle's block when the timer fires.
		switch (vName) {
		case "Boat":
			vp_Timer.In(respawnDelay, delegate() { 
				Boat.SendMessage("Respawn"); 
				onDeActivateBoat1();
				onEnableBoatTrigger();
			}, TBoat);
			break;
		case "Helicopter":
			vp_Timer.In(respawnDelay, delegate() { 
				Helicopter.SendMessage("Respawn"); 
				onDeActivateHelicopter();
			}, THelicopter);
			break;
		case "IceCreamVan":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","IceCreamVan"); 
				onDeActivateIceCreamVan();
			}, IceCreamVan);
			break;
		case "Bus":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","Bus"); 
				onDeActivateBus();
			}, Bus);
			break;
		case "TruckB":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","TruckB"); 
				onDeActivateTruckB();
			}, TruckB);
			break;
		case "Van":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","Van"); 
				onDeActivateVan();
			}, Van);
			break;
		case "Car1":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","Car1"); 
				onDeActivateCar1();
			}, Car1);
			break;
		case "MotorCycle":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","MotorCycle"); 
				onDeActivateBike1();
			}, MotorCycle);
			break;
		case "QuadBike":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","QuadBike"); 
				onDeActivateQuadBike();
			}, QuadBike);
			break;
		case "BikeCross":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","BikeCross"); 
				onDeActivateBikeCross();
			}, BikeCross);
			break;
		case "BikeScooter":
			vp_Timer.In(respawnDelay, delegate() { 
				GlobalControl.SendMessage("RespawnVehicle","BikeScooter"); 
				onDeActivateBikeScooter();
			}, BikeScooter);
			break;
		}
	}

	/// <summary>
	/// Moves the cutscene camera for Hero1 and Hero2 only; any other name leaves it where it is.
	/// </summary>
	void onSetCutCameraPos(string cName){
		Vector3 cPos = new Vector3();
		switch (cName) {
		case "Hero1":
			cPos.x = 30f;
			cPos.y = 6.024875f;
			cPos.z = -19.14486f;
			CutsceneCamera.transform.position = cPos;
			break;
		case "Hero2":
			cPos.x = 28f;
			cPos.y = 6.024875f;
			cPos.z = -19.14486f;
			CutsceneCamera.transform.position = cPos;
			break;
		}
	}
	/// <summary>
	/// Sets the cutscene camera rotation for Hero1, Hero3 and Hero4; Hero3 also brings the minimap
	/// back. Other names change nothing.
	/// </summary>
	void onSetCutCameraRot(string cName){
		Quaternion cRot = new Quaternion();
		switch (cName) {
		case "Hero1":
			cRot.x = 0f;
			cRot.y = -90f;
			cRot.z = 0f;
			CutsceneCamera.transform.rotation = cRot;
			break;
		case "Hero3":
			cRot.x = 0f;
			cRot.y = 0f;
			cRot.z = 0f;
			CutsceneCamera.transform.rotation = cRot;
			MiniMap.active = true;
			break;
		case "Hero4":
			cRot.x = 0f;
			cRot.y = -90f;
			cRot.z = 0f;
			CutsceneCamera.transform.rotation = cRot;
			break;
		}
	}
	/// <summary>
	/// Uses the same keys as RespawnLastVehicle, so each key cancels only its own vehicle's timer;
	/// an empty or unknown key cancels nothing.
	/// </summary>
	void cancelRespawnLastVehicle(string vName){
		switch (vName) {
		case "Boat":
			TBoat.Cancel();
			break;
		case "Helicopter":
			THelicopter.Cancel();
			break;
		case "IceCreamVan":
			IceCreamVan.Cancel();
			break;
		case "Bus":
			Bus.Cancel();
			break;
		case "TruckB":
			TruckB.Cancel();
			break;
		case "Van":
			Van.Cancel();
			break;
		case "Car1":
			Car1.Cancel();
			break;
		case "MotorCycle":
			MotorCycle.Cancel();
			break;
		case "QuadBike":
			QuadBike.Cancel();
			break;
		case "BikeCross":
			BikeCross.Cancel();
			break;
		case "BikeScooter":
			BikeScooter.Cancel();
			break;
		}

	}
	/// <summary>
	/// Records the block and, for the listed blocks, sets which story characters and parked
	/// vehicles are visible there. A parked copy is shown unless its own vehicle is the one being
	/// driven, and a key not listed for a block leaves that block's copies as they were.
	/// </summary>
	void onSetCurrentLocation(string currLocation){
		CurrentLocation = currLocation;
		switch (CurrentLocation) {
			// 1 2
			case "Block1":
				foreach( Transform t in VehicleControl.transform){
					if(t != null){
						if(t && t.name == "HoodP")
							t.active = false;
						if(t && t.name == "Boss")
							t.active = true;
				}
			}
			// Example in Block1: on foot both copies show; driving MotorCycle hides the motorcycle
			// copy and shows the car copy; driving Car1 does the reverse.
			if(cVehicle == string.Empty){
				motorCycleT.active = true;
				car1T.active = true;
			}
			if(cVehicle == "MotorCycle"){
				motorCycleT.active = false;
				car1T.active = true;
			}
			if(cVehicle == "Car1"){
				motorCycleT.active = true;
				car1T.active = false;
			}
			// Any other listed key shows both Block1 copies, since neither of those vehicles is in
			// use.
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "Van" ||cVehicle == "TruckB" ||cVehicle == "Bus" ||cVehicle == "QuadBike" ||cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				motorCycleT.active = true;
				car1T.active = true;
			}
			break;
			// 6
			case "Block2":
				foreach( Transform t in VehicleControl.transform){
					if(t != null){
						if(t && t.name == "HoodP")
							t.active = false;
						if(t && t.name == "Boss")
							t.active = false;
					}
				}
			if(cVehicle == string.Empty){
				VanT.active = true;
			}
			if(cVehicle == "Van"){
				VanT.active = false;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Bus" ||cVehicle == "QuadBike"
			   ||cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				VanT.active = true;
			}
			break;
			// 2
			case "Block3":
				foreach( Transform t in VehicleControl.transform){
					if(t != null){
						if(t && t.name == "HoodP")
						t.active = false;
					if(t && t.name == "Boss")
						t.active = false;
				}
			}
			if(cVehicle == string.Empty){
				HellicopterT.active = true;
			}
			if(cVehicle == "Helicopter"){
				HellicopterT.active = false;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Van" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Bus" ||cVehicle == "QuadBike" ||
			   cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				HellicopterT.active = true;
			}
			break;
		// 10
		case "Block4":
			foreach( Transform t in VehicleControl.transform){
				if(t != null){
					if(t && t.name == "HoodP")
						t.active = false;
					if(t && t.name == "Boss")
						t.active = false;
				}
			}
			if(cVehicle == string.Empty){
				BikeCrossT.active = true;
			}
			if(cVehicle == "BikeCross"){
				BikeCrossT.active = false;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Bus" ||cVehicle == "QuadBike"
			   ||cVehicle == "Van" ||cVehicle == "BikeScooter"){
				BikeCrossT.active = true;
			}
			break;
			// 5 4
		case "Block5":
			foreach( Transform t in VehicleControl.transform){
				if(t != null){
					if(t && t.name == "Boss")
						t.active = false;
					if(t && t.name == "HoodP")
						t.active = true;
				}
			}
			// Block5 on foot also hides the yacht mesh in the VehicleControl boat and shows both
			// the parked boat and the quad bike.
			if(cVehicle == string.Empty){			
				foreach(Transform t in VehicleControl.transform){
					if(t.name == "Boat"){
						foreach(Transform tt in t.transform){
							if(tt.name == "yatch"){
								tt.renderer.active = false;
							}
						}
					}
				}
				BoatT.active = true;
				quadBikeT.active = true;
			}
			if(cVehicle == "Boat"){
				BoatT.active = false;
				quadBikeT.active = true;
			}
			if(cVehicle == "QuadBike"){
				BoatT.active = true;
				quadBikeT.active = false;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "Van" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Bus"
			   ||cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				BoatT.active = true;
				quadBikeT.active = true;
			}	
			break;
			// 3
		case "Block6":
			foreach( Transform t in VehicleControl.transform){
				if(t != null){
					if(t && t.name == "HoodP")
						t.active = false;
					if(t && t.name == "Boss")
						t.active = false;
				}
			}
			if(cVehicle == string.Empty){
				TruckBT.active = true;
			}
			if(cVehicle == "TruckB"){
				TruckBT.active = false;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "Van" ||cVehicle == "Bus" ||cVehicle == "QuadBike"
			   ||cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				TruckBT.active = true;
			}
			break;
			// 7
		case "Block7":
			foreach( Transform t in VehicleControl.transform){
				if(t != null){
					if(t && t.name == "HoodP")
						t.active = false;
					if(t && t.name == "Boss")
						t.active = false;
				}
			}
			if(cVehicle == string.Empty){
				IceCreamVanT.active = true;
			}
			if(cVehicle == "IceCreamVan"){
				IceCreamVanT.active = false;
			}
			if(cVehicle == "Van" ||cVehicle == "Helicopter" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Bus" ||cVehicle == "QuadBike" ||
			   cVehicle == "BikeCross" ||cVehicle == "BikeScooter"){
				IceCreamVanT.active = true;
			}
			break;
			// 11
		case "Block8":
			foreach( Transform t in VehicleControl.transform){
				if(t != null){
					if(t && t.name == "HoodP")
						t.active = false;
					if(t && t.name == "Boss")
						t.active = false;
				}
			}
			// Block8 on foot sets only the bus copy; the scooter copy changes only when the bus,
			// the scooter or one of the keys listed below is in use.
			if(cVehicle == string.Empty){
				BusT.active = true;
			}
			if(cVehicle == "Bus"){
				BusT.active = false;
				BikeScooterT.active = true;
			}
			if(cVehicle == "BikeScooter"){
				BikeScooterT.active = false;
				BusT.active = true;
			}
			if(cVehicle == "IceCreamVan" ||cVehicle == "Helicopter" ||cVehicle == "MotorCycle" ||cVehicle == "Car1" ||cVehicle == "TruckB" ||cVehicle == "Van" ||cVehicle == "QuadBike"
			   ||cVehicle == "BikeCross"){
				BusT.active = true;
				BikeScooterT.active = true;
			}
			break;
		}
	}
}
