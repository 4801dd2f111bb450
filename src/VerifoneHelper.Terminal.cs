/*
 * Opens and closes the Verifone payment terminal kept in _terminal, attaching its status and
 * return handlers on open and detaching them on close. A failed open shows the error text for the
 * returned code and closes again at once, so _terminal is left null.
 */
namespace DagsAvslut
{
    partial class VerifoneHelper
    {
        /// <summary>
        /// Opens the terminal at the IP address in settings, with both event handlers attached.
        /// </summary>
        private bool OpenTerminal()
        {
            _terminal = new PAYPOINTAPILib.paypoint();
            _terminal.OnStatus += PointIntegrationModule_OnStatus;
            _terminal.OnReturn += PointIntegrationModule_OnReturn;

            // open gives 0 on success, and any other value is an error code.
            int val = _terminal.open(Properties.Settings.Default.VerifoneIPAddress);
            if (val != 0)
            {
                DialogService.ShowError(GetErrorText(val));
                CloseTerminal();
                return false;
            }
            return true;
        }

        private void CloseTerminal()
        {
            if (_terminal != null)
            {
                _terminal.OnStatus -= PointIntegrationModule_OnStatus;
                _terminal.OnReturn -= PointIntegrationModule_OnReturn;
                _terminal.close();
                _terminal = null;
            }
        }
    }
}
