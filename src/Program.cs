using System;
using System.Windows.Forms;

namespace MyTaskManagerPPC
{
	static class Program
	{
		/// <summary>
        /// Operace, které bude program provádět,
        /// 
        /// -r "path"
        ///     - Program, který bude spuštěn v procesu
        /// -rw "path"
        ///     - Program, který bude spuštěn v procesu a na jehož
        ///     ukončení se čeká
        /// -manila (1|0)
        ///     - TouchFLO 3D = ON, TouchFLO 3D = OFF
        /// -q
        ///     - Ukonci aplikaci ihned.
        ///     
        /// </summary>
		[MTAThread]
		static void Main(string[] args)
		{
			// The form parses args into steps in its constructor and runs them when it loads.
			Application.Run(new Form1(args));
		}
	}
}
