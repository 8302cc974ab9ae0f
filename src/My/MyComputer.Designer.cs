namespace PrinoTra.My
{
    [global::System.CodeDom.Compiler.GeneratedCode("MyTemplate", "8.0.0.0")]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class MyComputer : global::Microsoft.VisualBasic.Devices.Computer
    {
        [global::System.Diagnostics.DebuggerHidden]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public MyComputer()
        {
        }
    }

    [global::Microsoft.VisualBasic.HideModuleName,
     global::System.Diagnostics.DebuggerNonUserCode,
     global::System.Runtime.CompilerServices.CompilerGenerated]
    internal static class MyProject
    {
        private static MyComputer computer;

        internal static MyComputer Computer
        {
            get
            {
                if (computer == null)
                {
                    computer = new MyComputer();
                }
                return computer;
            }
        }
    }
}
