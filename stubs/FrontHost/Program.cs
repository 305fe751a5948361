// Runs the cashier's actions from a JSON file against the plug-in, as the front terminal would.
System.Console.WriteLine("FrontHost");
