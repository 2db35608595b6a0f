namespace NGSolutionGlobals
{
    /// <summary>
    /// A choice of a list: the value that is stored and the caption that is shown.
    /// </summary>
    public class ParameterValue
    {
        public ParameterValue(string value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        public string Value { get; set; }
        public string Caption { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
