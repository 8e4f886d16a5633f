/*
 * Tests for clFunctionsGen covering four areas: lookups over numbered walls, string-to-number
 * conversion, logarithmic interpolation between return periods, and reading the four nearest INGV
 * grid points from a CSV file. The PAM and ISV values are turned into class labels by chaining the
 * two classification calls, each checked on both sides of a class limit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using elraTro;
using Xunit;

public class clFunctionsGenTests
{
    [Fact]
    public void Finders_su_numerazione_con_buchi()
    {
        // Numbers 1, 2 and 4 leave a gap: find_parete must match on numero, not position, and
        // get_num_new_parete is expected to fill the gap with 3.
        var pareti = new List<clParete> { new clParete { numero = 1 }, new clParete { numero = 2 }, new clParete { numero = 4 } };
        Assert.Same(pareti[2], clFunctionsGen.find_parete(4, ref pareti));
        Assert.Null(clFunctionsGen.find_parete(3, ref pareti));
        Assert.Equal(3, clFunctionsGen.get_num_new_parete(ref pareti));
    }

    [Theory]
    [InlineData("1,5", 1.5)]
    [InlineData("1.5", 1.5)]
    [InlineData("", 0)]
    [InlineData("abc", 0)]
    public void Conversione_stringa_double(string s, double atteso)
    {
        // Comma and dot are both accepted as decimal separator; empty or non-numeric text is
        // expected to give 0, compared to 9 decimals.
        Assert.Equal(atteso, clFunctionsGen.func_converti_string_to_db(s), 9);
    }

    [Theory]
    [InlineData("12", 12)]
    [InlineData("1,5", 1)]
    [InlineData("", 0)]
    [InlineData("abc", 0)]
    public void Conversione_stringa_int(string s, int atteso)
    {
        // "1,5" is expected to give 1, not 0.
        Assert.Equal(atteso, clFunctionsGen.func_converti_string_to_int(s));
    }

    [Fact]
    public void Interpolazione_logaritmica_tra_due_periodi_di_ritorno()
    {
        // a meta' in log(TR) il valore e' la media geometrica
        double tr = Math.Sqrt(50.0 * 475.0);
        Assert.Equal(Math.Sqrt(0.1 * 0.2), clFunctionsGen.INGV_interpolazione_log(0.1, 0.2, 50, 475, tr), 9);
        // At the upper return period the result equals the upper value.
        Assert.Equal(0.2, clFunctionsGen.INGV_interpolazione_log(0.1, 0.2, 50, 475, 475), 9);
    }

    [Fact]
    public void Quattro_punti_INGV_piu_vicini()
    {
        // A unique temp file name avoids collisions between runs; the finally block deletes it.
        string f = Path.Combine(Path.GetTempPath(), "ingv_test_" + Guid.NewGuid().ToString("N") + ".csv");
        // With 27 value columns each row has 30 fields, which the Length check relies on.
        string valori = string.Join(",", Enumerable.Repeat("1.0", 27));
        var righe = new List<string> { "ID,LON,LAT," + string.Join(",", Enumerable.Range(1, 27).Select(i => "v" + i)) };
        // Four corners of a 0.1° cell around the query point, plus two far points that must be
        // left out.
        double[,] pt = { { 12.0, 42.0 }, { 12.1, 42.0 }, { 12.0, 42.1 }, { 12.1, 42.1 }, { 13.0, 43.0 }, { 11.0, 41.0 } };
        for (int i = 0; i < pt.GetLength(0); i++)
            righe.Add((i + 1) + "," + pt[i, 0].ToString(System.Globalization.CultureInfo.InvariantCulture) + ","
                + pt[i, 1].ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + valori);
        File.WriteAllLines(f, righe);
        try
        {
            // The call takes latitude before longitude, while the file lists LON before LAT; the
            // header row comes back first.
            List<string[]> r = clFunctionsGen.INGV_get_4_closest_pt(42.04, 12.04, f);
            Assert.Equal(5, r.Count);
            Assert.Equal("ID", r[0][0]);
            Assert.Equal(new[] { "1", "2", "3", "4" }, r.Skip(1).Select(c => c[0]).OrderBy(x => x));
            Assert.All(r, c => Assert.True(c.Length >= 30));
            // A missing file is expected to give null.
            Assert.Null(clFunctionsGen.INGV_get_4_closest_pt(42, 12, f + ".manca"));
        }
        finally { File.Delete(f); }
    }

    [Theory]
    [InlineData(0.50, "A+")]
    [InlineData(0.51, "A")]
    [InlineData(1.0, "A")]
    [InlineData(1.5, "B")]
    [InlineData(2.5, "C")]
    [InlineData(3.5, "D")]
    [InlineData(4.5, "E")]
    [InlineData(7.5, "F")]
    [InlineData(7.51, "G")]
    public void Classe_PAM_ai_limiti(double pam, string classe)
    {
        // PAM limits are inclusive upper bounds: 0.50 is A+, 0.51 is A, and 7.5 is F while 7.51 is
        // G.
        Assert.Equal(classe, clFunctionsGen.classe_sisma_bonus(clFunctionsGen.classe_sisma_bonus_PAM_get_class_num(pam)));
    }

    [Theory]
    [InlineData(100.1, "A+")]
    [InlineData(100, "A")]
    [InlineData(80, "A")]
    [InlineData(79.9, "B")]
    [InlineData(60, "B")]
    [InlineData(45, "C")]
    [InlineData(30, "D")]
    [InlineData(15.1, "E")]
    [InlineData(15, "F")]
    public void Classe_ISV_ai_limiti(double isv, string classe)
    {
        // ISV runs the other way, higher meaning better: 100 is A, 100.1 is A+, and 15.1 is E
        // while 15 is F.
        Assert.Equal(classe, clFunctionsGen.classe_sisma_bonus(clFunctionsGen.classe_sisma_bonus_ISV_get_class_num(isv)));
    }
}
