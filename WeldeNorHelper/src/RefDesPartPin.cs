/*
 * Splits a "refdes.pin" string at its dots: "U1.5" gives U1 and 5, and "U1.5.A" also gives pin 5.
 * Null, empty or dotless input leaves both values null and IsValid false.
 */
using System;
namespace WeldeNorHelper
{
    public class RefDesPartPin
    {
        private string refdes;
        private string pin;
        private bool isValid;
        public RefDesPartPin(string partpin)
        {
            if (!string.IsNullOrEmpty(partpin))
            {
                string[] pp = partpin.Split(new char[] { '.' });
                if (pp.Length > 1)
                {
                    refdes = pp[0];
                    pin = pp[1];
                    isValid = true;
                }
            }
        }

        public string RefDes { get { return refdes; } }
        public string Pin { get { return pin; } }
        public bool IsValid { get { return isValid; } }
    }
}
