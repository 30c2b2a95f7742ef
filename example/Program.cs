// Plays the engine's part: builds the scene, then reads commands from standard input, one a line,
// and turns them into frames, touches and clicks. The README lists the commands.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const float FrameTime = 0.02f;

	public static void Main()
	{
		// Invariant culture makes float.Parse and every printed number use a dot as the decimal
		// point on any machine, so "drag 2.5" parses and "set ... 1,2,3" splits on commas only.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build();
		string line;
		while ((line = System.Console.ReadLine()) != null)
		{
			// Empty words are dropped, so runs of spaces are harmless; a blank line is skipped
			// before it is echoed.
			string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// Echoing each command keeps the output readable as a transcript, with results printed
			// under the command that made them.
			System.Console.WriteLine("> " + line);
			try
			{
				Run(words);
			}
			catch (System.Exception e)
			{
				// Any failure, such as a missing argument, an unknown object or a bad number, is
				// printed, and the loop goes on to the next line.
				System.Console.WriteLine("error: " + e.Message);
			}
		}
	}

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "frame":
				// The count defaults to 1, and zero or a negative count runs no frame; "frame 5"
				// advances time by 5 × 0.02 = 0.1.
				for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) Engine.Frame(FrameTime);
				break;
			case "drag":
				// A drag is one frame with a single moving touch of that horizontal delta; the
				// touches are then emptied so later frames see no finger.
				Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(words[1]), 0f) } };
				Engine.Frame(FrameTime);
				Input.touches = new Touch[0];
				break;
			case "click":
				// OnClick reaches every component of the object, which is how the UIButton and
				// UIToggle stubs take a tap.
				Find(words[1]).SendMessage("OnClick", null);
				break;
			case "active":
				Find(words[1]).SetActive(bool.Parse(words[2]));
				break;
			case "set":
				// set NAME Type.member VALUE...: the component is the first on the object whose
				// short type name matches, and the value is every remaining word joined, so "set
				// Player Transform.localPosition 1,2,3" works.
				string[] typeAndMember = words[2].Split('.');
				string rest = string.Join(" ", words.Skip(3));
				object target = Find(words[1]).GetComponents<Component>().First(c => c.GetType().Name == typeAndMember[0]);
				MemberInfo member = target.GetType().GetMember(typeAndMember[1]).First();
				FieldInfo field = member as FieldInfo;
				// A member that is neither a field nor a property fails the cast and is reported
				// as an error.
				if (field != null) field.SetValue(target, Parse(rest, field.FieldType));
				else ((PropertyInfo)member).SetValue(target, Parse(rest, ((PropertyInfo)member).PropertyType));
				break;
			case "call":
				Call(words);
				break;
			case "show":
				Show(Find(words[1]));
				break;
			case "particles":
				Particles(words);
				break;
			default:
				throw new System.ArgumentException("unknown command " + words[0]);
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = Engine.Find(name);
		if (found == null) throw new System.ArgumentException("no object named " + name);
		return found;
	}

	static object Parse(string text, System.Type type)
	{
		// Every type but Vector3 goes through Convert.ChangeType; a Vector3 is written "x,y,z", so
		// "0,0.8,0" gives (0, 0.8, 0), and fewer than three parts throws.
		if (type != typeof(Vector3)) return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		float[] xyz = text.Split(',').Select(float.Parse).ToArray();
		return new Vector3(xyz[0], xyz[1], xyz[2]);
	}

	/// <summary>
	/// call Type.Method [ARG...]: a method of one parameter takes all the words after it as one.
	/// </summary>
	static void Call(string[] words)
	{
		string[] typeAndMethod = words[1].Split('.');
		string[] args = words.Skip(2).ToArray();
		// The type is looked up by short name among all types in the assembly that defines Engine,
		// taking the first match.
		System.Type type = typeof(Engine).Assembly.GetTypes().First(t => t.Name == typeAndMethod[0]);
		// The first public static method with that name is taken whose parameter count equals the
		// argument count, or that has one parameter when more than one word follows.
		MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static).First(m => m.Name == typeAndMethod[1]
			&& (m.GetParameters().Length == args.Length || m.GetParameters().Length == 1 && args.Length > 1));
		ParameterInfo[] parameters = method.GetParameters();
		// "call T.M a b c" on a one-parameter method passes the single string "a b c".
		if (parameters.Length == 1) args = new[] { string.Join(" ", args) };
		object result = method.Invoke(null, parameters.Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
		// Only a method that returns something prints, using the same formatting as show.
		if (method.ReturnType != typeof(void)) System.Console.WriteLine(Format(result));
	}

	static void Show(GameObject shown)
	{
		System.Console.WriteLine(shown.name + ": active " + shown.activeSelf + ", in hierarchy " + shown.activeInHierarchy);
		foreach (Component component in shown.GetComponents<Component>())
		{
			System.Console.WriteLine("  " + component.GetType().Name);
			// Walks from the component's own type up through its bases and stops at the engine
			// base classes, so inherited members such as gameObject, transform and enabled are
			// left out.
			for (System.Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				// DeclaredOnly lists each member once, at the type that declares it; methods,
				// events and nested types fall through both tests below.
				foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (member is FieldInfo) System.Console.WriteLine("    " + member.Name + " = " + Format(((FieldInfo)member).GetValue(component)));
					if (member is PropertyInfo) System.Console.WriteLine("    " + member.Name + " = " + Format(((PropertyInfo)member).GetValue(component)));
				}
			}
		}
	}

	static string Format(object value)
	{
		if (value == null) return "null";
		// Materials are tested before the general Object case so that they print their colour as
		// well as their name; other engine objects print only their name.
		if (value is Material) return ((Material)value).name + " " + ((Material)value).GetColor("_Color");
		if (value is Object) return ((Object)value).name;
		// Strings are excluded because they are IEnumerable of chars; other collections print
		// recursively, as "[a, b]".
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return value.ToString();
	}

	/// <summary>
	/// particles NAME SCALE OBJECT...: one state for each object's mesh, offset by its position.
	/// </summary>
	static void Particles(string[] words)
	{
		// Words: 1 is the object's name, 2 the scale, and every word after that names a shape
		// object, which needs a MeshFilter.
		GameObject[] shapes = words.Skip(3).Select(Find).ToArray();
		// Every shape is coloured from the scene's shared texture and offset by its own object's
		// position.
		PlaygroundParticlesC made = MeshParticles.CreateMeshParticles(shapes.Select(s => s.GetComponent<MeshFilter>().mesh).ToArray(),
			shapes.Select(s => Scene.texture).ToArray(), null, words[1], Vector3.zero, Quaternion.identity, float.Parse(words[2]),
			shapes.Select(s => s.transform.position).ToArray(), new Material { name = words[1] });
		foreach (ParticleStateC state in made.states)
		{
			System.Console.WriteLine(state.stateName + ": positions " + Format(state.position) + ", colours " + Format(state.color));
		}
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[made.particleCache.particles.Length];
		// Only as many particles as GetParticles reports are printed.
		for (int i = 0; i < made.shurikenParticleSystem.GetParticles(particles); i++)
		{
			System.Console.WriteLine("particle " + i + ": " + particles[i].position + " " + particles[i].startColor);
		}
		System.Console.WriteLine("particle systems: " + PlaygroundC.particlesQuantity);
	}
}
