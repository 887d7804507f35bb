namespace Jaldalin.Controls.Library
{
    class AlphabeticalNumbering
    {
        //Numbers between 27 and 702
        //will be represented as double letters from AA to ZZ
        //with any 26s being represented as Z and with
        //no letter being a zero

        //this method determines the letter for each digit
        private static string Letter(int number)
        {
            // Adding 64 maps 1 to A and 26 to Z.
            return ((char)(number + 64)).ToString();
        }

        //The convert function returns the AA-ZZ (or A-Z) combination
        //For the most part, single letters will appear as A-Z
        //while double letters will appear as AA-ZZ
        //BUT... if a number is evenly divisible by 26
        //it will appear, for example, as BZ or CZ
        //but never as BY or CY or BA or CA
        public static string Convert(int number)
        {
            string alpha = string.Empty;
            if (number > 26)
                alpha += Letter((number - 1) / 26);
            // Shifting by one keeps this letter in 1 to 26, so 52 gives A then Z, making AZ rather
            // than B and a zero.
            alpha += Letter(1 + (number - 1) % 26);
            return alpha;
        }
    }
}
