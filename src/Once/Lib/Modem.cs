using System;
using System.IO.Ports;
using System.Text;

namespace Once.Lib
{
    public class Modem
    {
        private static SerialPort ComPort;

        public Modem()
        {
            SerialPort comPort = new SerialPort("COM3")
            {
                DtrEnable = true,
                RtsEnable = true,
                Parity = Parity.None,
                StopBits = StopBits.One,
                DataBits = 8,
                Handshake = Handshake.RequestToSend
            };

            // The open port is kept in ComPort, so it stays open after the constructor returns; a
            // new Modem first closes the port that an earlier one opened.
            if (ComPort != null) ComPort.Close();
            ComPort = comPort;

            // The handler is attached before Open so that nothing the modem sends right after the
            // port opens arrives without a listener.
            comPort.DataReceived += OnSerialDataReceived;
            comPort.Open();

            string comando = "AT+VCID=1"; // Commando que ativa a exibição do Número (Caller ID). 
            // The modem only acts on an AT command once it receives the trailing carriage return.
            comPort.Write(comando + "\r");
        }
        /// <summary>
        /// Evento que lê os dados recebidos pelo modem.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public static void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            // ReadExisting empties whatever is buffered at this moment, so one reply can arrive
            // split across several events.
            var data = ((SerialPort)sender).ReadExisting();

            string now = DateTime.Now.ToString("yyyyMMdd");
        }

        static ASCIIEncoding ASCIIEncoder = new System.Text.ASCIIEncoding();
    }
}
