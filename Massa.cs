namespace elraTro
{
    // massa di un cantonale di una linea di distacco
    public class Massa
    {
        /// <summary>
        /// Three slots, while the comment names two values: ecc and quota.
        /// </summary>
        public double[] Pg = new double[3]; //baricentro (ecc, quota)
        public double peso; //kN
        public int parete_num;
    }
}
