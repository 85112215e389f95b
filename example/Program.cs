// The start: plays Unity's part for the game's scripts on the stand-ins of stubs/. It builds scene 0
// in code, as the editor would, then reads one host action a line from standard input (see README).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// Ad code reads UnityPlayer's currentActivity through the bridge, so the host stores one first.
// The stub prints it by class name, android.app.Activity, which is the text the ad tests look for.
new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new AndroidJavaObject("android.app.Activity"));
AddAdHandler();
var pad = Place<TouchPad2>("Pad", 200, 200);
pad.max = 100;
var yoke = Place<YokePad>("Yoke", 1000, 200);
yoke.max = 150;
yoke.deadzone = 0.2f;
Place<SendTouch>("Button", 200, 500).obj = pad.gameObject;
var car = Place<Rigidbody>("Car", 0, 0);
Place<Rigidbody>("Plane", 0, 50);
GameManager.SetPlayer(car.gameObject);
var rig = Place<VelocityFollow>("Rig", 0, 0);
var camera = new GameObject("Camera");
camera.AddComponent<Camera>();
camera.transform.parent = rig.transform;
// Names of controls dragged since their last press. "up" sends OnEndDrag only when a drag came
// before it.
var dragged = new HashSet<string>();
// AddComponent runs no script code. This first frame gives every placed script Awake, OnEnable and
// Start before the first readout or touch.
Engine.Frame();
Show();

string line;
while ((line = Console.ReadLine()) != null)
{
	// An empty line leaves w empty, so w[0] throws IndexOutOfRangeException and the usage line is
	// printed. Exceptions of other kinds are not caught and end the host.
	var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	try
	{
		Act(w);
		Show();
	}
	catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
	{
		Console.WriteLine("? try: frames N | down|drag|up NAME X Y | move X Y Z | spin Y | player NAME | level N | ad METHOD ARG");
	}
}

void Act(string[] w)
{
	var player = GameManager.GetPlayer().GetComponent<Rigidbody>();
	switch (w[0])
	{
		case "frames": Engine.Frames(int.Parse(w[1])); break;
		case "move": player.velocity = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])); break;
		case "spin": player.angularVelocity = new Vector3(0, float.Parse(w[1]), 0); break;
		case "player": GameManager.SetPlayer(Find(w[1])); break;
		case "level":
			Application.LoadLevel(int.Parse(w[1]));
			// LoadLevel destroys every object that is not kept, so each scene gets a new
			// AdHandler. Find returns the earliest-made object of a name, so a kept one from an
			// earlier scene still takes the "ad" messages.
			AddAdHandler();
			Engine.Frame();
			break;
		case "ad": Find("AdHandler").SendMessage(w[1], w[2]); break;
		case "down": case "drag": case "up": Touch(w[0], Find(w[1]), new PointerEventData { position = new Vector2(float.Parse(w[2]), float.Parse(w[3])) }); break;
		default: throw new FormatException();
	}
}

// Delivered as Unity's event system does: a press, the drags, a lift, and the end of a drag after one.
void Touch(string what, GameObject control, PointerEventData touch)
{
	if (what == "down") control.GetComponent<IPointerDownHandler>()?.OnPointerDown(touch);
	if (what == "drag")
	{
		control.GetComponent<IDragHandler>()?.OnDrag(touch);
		dragged.Add(control.name);
	}
	if (what != "up") return;
	control.GetComponent<IPointerUpHandler>()?.OnPointerUp(touch);
	if (dragged.Remove(control.name)) control.GetComponent<IEndDragHandler>()?.OnEndDrag(touch);
}

GameObject Find(string name)
{
	var found = GameObject.Find(name);
	// An unknown name counts as bad input and prints the usage line, like a bad number.
	if (found == null) throw new FormatException();
	return found;
}

void AddAdHandler()
{
	Place<AdHandler>("AdHandler", 0, 0).arid = "1234";
}

T Place<T>(string name, float x, float y) where T : Component, new()
{
	var go = new GameObject(name);
	go.transform.position = new Vector3(x, y, 0);
	return go.AddComponent<T>();
}

void Show()
{
	Console.WriteLine("Horizontal {0:F2}  Vertical {1:F2}  Pitch {2:F2}", CrossInput.GetAxis("Horizontal"), CrossInput.GetAxis("Vertical"), CrossInput.GetAxis("Pitch"));
	// After a level load the rig is destroyed and tests false, so only the axes print. GetChild(0)
	// is the camera added at start.
	if (rig) Console.WriteLine("rig {0}  facing {1}  child {2}", rig.transform.position, rig.transform.forward, rig.transform.GetChild(0).localPosition);
}
