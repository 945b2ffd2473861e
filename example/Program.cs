using System;

/// <summary>
/// The start: dotnet run --project example [save folder]. It builds scene 0, then reads the device's
/// touches from standard input, a line each (tap X Y, doubletap X Y, drag X1 Y1 X2 Y2, wait S,
/// screen), until the end of input or until the main menu is asked for.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		Escenas.Iniciar (args.Length > 0 ? args[0] : "save");
		string linea;
		while (!Escenas.fin && (linea = Console.ReadLine ()) != null)
			if (!Dispositivo.Ejecutar (linea))
				Console.WriteLine ("unknown input: " + linea);
	}
}
