/*
 * Plain holders for a key, a display value and a selection flag, differing only in whether key and
 * value are int or string.
 */
namespace UtilitiesCore
{
    public class KeyValueSelectInt
    {
        public int Key { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }

    public class KeyValueSelectString
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public bool Selected { get; set; }
    }

    public class KeyValueSelectStringInt
    {
        public string Key { get; set; }
        public int Value { get; set; }
        public bool Selected { get; set; }
    }
}
