namespace elraTro
{
    /// <summary>
    /// gestore dell'evento ExternalAction di frmMain (argomenti clCommonEventArgs)
    /// </summary>
    public delegate void ClCommonEventHandler(object sender, clCommonEventArgs e);
}
