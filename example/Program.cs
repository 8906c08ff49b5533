// The start: the engine's host part. It registers the build's scenes with the engine's stand-in, loads scene 0,
// and reads commands, one a line, that run frames of 1/60 s or turn into taps, keys, drags and contacts.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads commands until the input ends or a script calls Application.Quit, which sets Host.quit.
/// </summary>
public static class Program
{
	/// <summary>
	/// Printed after any unknown command or any line whose arguments can't be read.
	/// </summary>
	const string Usage = "commands: wait S | press NAME | key NAME | axis H V | drag X Y | release | hit A B | show";
	/// <summary>
	/// The object that holds the current touch, from the first drag until release. While it is set,
	/// later drags go straight to its IDragHandler without a new pointer-down; null means no touch
	/// is down.
	/// </summary>
	static GameObject touched;

	static void Main()
	{
		Scenes.Register();
		Host.Load(0);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Run(string line)
	{
		// RemoveEmptyEntries keeps doubled spaces from making empty words. A blank line gives an
		// empty array, so FirstOrDefault returns null and the null case does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case null: break;
				case "wait":
					// Seconds are rounded to whole 1/60 s frames: "wait 0.5" runs 30 frames, while
					// "wait 0.005" gives 0.3, which rounds to 0, so no frame runs. The loop stops
					// early if a frame sets Host.quit.
					for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0 && !Host.quit; frames--)
						Host.Frame(1 / 60f);
					break;
				case "press": Press(words[1]); break;
				// The key name is matched ignoring case, so "escape" works; a name that is not in
				// KeyCode throws ArgumentException, which the first catch reports.
				case "key": Host.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
				case "axis": Host.HoldAxes(float.Parse(words[1]), float.Parse(words[2])); break;
				// Each drag builds fresh event data that holds only the screen point;
				// pressEventCamera stays null.
				case "drag": Drag(new PointerEventData { position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) }); break;
				case "release": Release(); break;
				case "hit": Hit(words[1], words[2]); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command " + words[0] + "; " + Usage); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			// Catches a missing argument (IndexOutOfRangeException), a number that won't parse
			// (FormatException) and an unknown key name (ArgumentException).
			Console.WriteLine("can't read \"" + line + "\"; " + Usage);
		}
		catch (Exception e)
		{
			// Any other exception, such as one thrown by a script's method that Press calls, is
			// printed by type and message, and the read loop goes on.
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	// A tap on a button: its public method on the first active object whose script has it.
	static void Press(string name)
	{
		// Objects are searched in Host's list order, so when two scripts share the method name,
		// the first active one wins.
		foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				// DeclaredOnly and the empty parameter list limit the match to public,
				// parameterless methods declared in the script's own class, so inherited members
				// such as StartCoroutine can't be pressed.
				MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if (method == null)
					continue;
				// DoNotWrapExceptions lets the script's own exception reach Run's handlers in
				// place of a TargetInvocationException.
				object result = method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
				// A method that returns an IEnumerator is started as a coroutine, so it runs now
				// up to its first yield and Host resumes it on later frames.
				if (result is IEnumerator)
					script.StartCoroutine((IEnumerator)result);
				return;
			}
		Console.WriteLine("no active object has " + name);
	}

	static void Drag(PointerEventData data)
	{
		if (touched == null)
		{
			// The first active object with an IDragHandler takes the touch; in the built levels
			// that is the joystick.
			touched = Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.GetComponent<IDragHandler>() != null);
			if (touched == null)
			{
				Console.WriteLine("no joystick on screen");
				return;
			}
			touched.GetComponent<IPointerDownHandler>().OnPointerDown(data);
		}
		touched.GetComponent<IDragHandler>().OnDrag(data);
	}

	static void Release()
	{
		if (touched == null)
			Console.WriteLine("no touch to release");
		else
			touched.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
		// Cleared in both branches, so the next drag picks its object again.
		touched = null;
	}

	// A contact: trigger messages if either collider is a trigger, else collision messages, to both.
	static void Hit(string a, string b)
	{
		// GameObject.Find skips inactive objects, so an inactive object with the given name is
		// reported as missing. If both names are missing, only a is named.
		GameObject first = GameObject.Find(a), second = GameObject.Find(b);
		if (first == null || second == null)
		{
			Console.WriteLine("no active object named " + (first == null ? a : b));
			return;
		}
		Collider firstCollider = first.GetComponent<Collider>(), secondCollider = second.GetComponent<Collider>();
		if (firstCollider == null || secondCollider == null)
			Console.WriteLine((firstCollider == null ? a : b) + " has no collider");
		else if (firstCollider.isTrigger || secondCollider.isTrigger)
		{
			first.SendMessage("OnTriggerEnter", secondCollider);
			second.SendMessage("OnTriggerEnter", firstCollider);
		}
		else
		{
			// Each side gets a Collision that names the other object; trigger messages get the
			// other's Collider instead.
			first.SendMessage("OnCollisionEnter", new Collision(second));
			second.SendMessage("OnCollisionEnter", new Collision(first));
		}
	}

	static void Show()
	{
		// Prints the scene line, then one line for each active object, adding only the parts that
		// object has.
		Console.WriteLine($"scene {Application.loadedLevel} {Application.loadedLevelName}, timeScale {Time.timeScale}, sound {(AudioListener.pause ? "paused" : "on")}");
		foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy))
		{
			string line = $"{go.name} at {go.transform.position} turned {go.transform.eulerAngles}";
			// Only objects with a UI Image have a RectTransform, because AddComponent swaps it in.
			if (go.transform is RectTransform rect)
				line += " anchored " + rect.anchoredPosition;
			if (go.GetComponent<Image>() is Image image)
				line += $" fill {image.fillAmount:F2}";
			if (go.GetComponent<Text>() is Text text)
				line += $" text \"{text.text}\"";
			if (go.guiTexture is GUITexture flash)
				line += $" flash alpha {flash.color.a:F2}";
			// The playing time appears only while the clip plays; Host's frame advances it unless
			// AudioListener.pause is set.
			if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
				line += $" playing {audio.time:F2} s";
			Console.WriteLine(line);
			// Each image effect's material prints its shader name and then the textures and floats
			// that the effect has set on it.
			foreach (ImageEffectBase effect in go.GetComponents<ImageEffectBase>())
				Console.WriteLine($"  {effect.GetType().Name}: {effect.material}");
		}
	}
}
