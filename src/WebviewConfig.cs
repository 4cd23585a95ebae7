/*
 * Supplies the base address that every menu path is appended to, chosen by environment. Each
 * address ends in a slash so paths can be concatenated directly.
 */
namespace DalnoRia
{
    internal static class WebviewConfig
    {
        public enum Environment
        {
            Local,
            Test,
            Prod
        }

        public enum LocalMachine
        {
            MachineA,   // no IP configured here currently
            MachineB
        }

        private static Environment environment = Environment.Prod;
        private static LocalMachine machine = LocalMachine.MachineB;

        public static string GetBaseUrl()
        {
            // The field is reassigned to Prod on each call, so this returns the production address
            // whatever the field was initialised to.
            environment = Environment.Prod;
            switch (environment)
            {
                case Environment.Local:
                    return "http://" + GetLocalIP()+":3000/";
                case Environment.Test:
                    return "https://test.webportal.example/";
                case Environment.Prod:
                    return "https://www.webportal.example/";
                default:
                    return "https://www.webportal.example/";
            }
        }

        private static string GetLocalIP()
        {
            switch (machine)
            {
                case LocalMachine.MachineA:
                    return "";
                case LocalMachine.MachineB:
                    return "192.168.86.27";
                default:
                    return "192.168.86.27";
            }
        }
    }
}
