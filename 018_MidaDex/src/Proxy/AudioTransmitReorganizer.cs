using System;
using System.Collections.Generic;

namespace MidaDex.Proxy
{
    /// <summary>
    /// Puts audio samples back in PacketIndex order and raises OnDataAvailable in sequence. A gap
    /// is waited on for a few later arrivals before the missing index is skipped.
    /// </summary>
    public class AudioTransmitReorganizer
    {
        public delegate void DataAvailable(byte[] data);
        public event DataAvailable OnDataAvailable;
        
        //Dernier packet mis à jour
        private int _latestPacket;

        //La liste des packets en attente
        private Dictionary<long, AudioStreamSample> _packets;
        //Liste des packets perdues
        private Dictionary<long, byte> _outstandingPackets;

        //Lock object pour les list _outstandingPackets et _packets 
        public readonly object _LIST_LOCK = new object();

        //le nombre de packets en attente max avant de consireé ce packet comme perdu
        public readonly byte _MISSING_PACKETS = 4; 


        public AudioTransmitReorganizer()
        {
            _latestPacket = -1;
            _packets = new Dictionary<long, AudioStreamSample>();
        _outstandingPackets = new Dictionary<long, byte>();
        }

        /// <summary>
        /// Vider les listes et mettre le compteur à zero
        /// </summary>
        public void Clear()
        {
    _packets.Clear();
    _outstandingPackets.Clear();
            _latestPacket = -1;
        }

        /// <summary>
        /// Méthode a apper par le function reader pour chaque packet récupéré
        /// </summary>
        /// <param name="packet"></param>

        public void AddData(AudioStreamSample packet)
        {
            // A repeated PacketIndex makes Dictionary.Add throw. The catch below logs it and that
            // packet is dropped.
            try
            {
                //Avoid race condition in _packets and _outstandingPackets
                lock (_LIST_LOCK)
                {
                    //ajouter a la list
                    _packets.Add(packet.PacketIndex, packet); //Add au dictionnaire

                    //Vérifier discontinuité entre 2 packet
                    if (_latestPacket == -1)
                    { //Premier packet recu sur la connexion
                        // The first packet is raised whatever its index. Its index becomes the
                        // point the sequence continues from.
                        RaiseData(packet);
                    }
                    else if (_latestPacket == Int32.MaxValue)
                    { //Reset de compteur
                        // After index Int32.MaxValue, _latestPacket + 1 would overflow. The
                        // counter restarts and the packet is raised as the start of a new
                        // sequence.
                        _latestPacket = -1;
                        RaiseData(packet);
                    }
                    //Le paquet suivant attendu est disponible
                    else if (_packets.ContainsKey(_latestPacket + 1))
                    {
                        // Drains every consecutive sample already buffered. RaiseData advances
                        // _latestPacket on each pass, which ends the loop. With latest 5 and 6, 7,
                        // 9 buffered, 6 and 7 are raised and 9 waits.
                        while (_packets.ContainsKey(_latestPacket + 1))
                        {
                            RaiseData(_packets[_latestPacket + 1]);
                        }
                    }
                    else
                    {//Si le paquet est manquant on le garde en mémoire
                        Log("Out-of-sequence packet detected! Expecting: " + (_latestPacket + 1) +
                            ", Received:" + packet.PacketIndex);

                        //lost packet packet
                        if (_outstandingPackets.ContainsKey(_latestPacket + 1))
                        {
                            // Counts out-of-sequence arrivals while the same index is still
                            // missing. With _MISSING_PACKETS = 4, the fifth such arrival reaches 5
                            // and that index is given up.
                            _outstandingPackets[_latestPacket + 1]++;
                            
                            //Il manque plus que _MISSING_PACKETS de packets donc on les considére comme perdu et on continue.
                            if (_outstandingPackets[_latestPacket + 1] > _MISSING_PACKETS)
                            {
                                // Skipping only moves _latestPacket forward. Buffered later
                                // samples are drained on a following AddData call.
                                _latestPacket++;
                                RemoveOutstandingPackage(_latestPacket);
                            }
                        }
                        else 
                        {
                            _outstandingPackets.Add(_latestPacket + 1, 1);
                        }
                    }
                } //End lock
            }
        
            catch (Exception e)
            {
                Log(e.Message);
            }
        }
  
        
        private void RemoveOutstandingPackage(long packageId)
        {
            if (_outstandingPackets.ContainsKey(packageId))
            {
                _outstandingPackets.Remove(packageId);
            }
            Log("Lost Packet:" + _latestPacket);
        }

        private void RaiseData(AudioStreamSample packet)
        {

            //Evenement à remonter
            if (OnDataAvailable != null)
            { 
                OnDataAvailable(packet.Data); 
            }
       

            // The expected index follows the packet actually raised, not a separate counter.
            _latestPacket = packet.PacketIndex;

            //suppression du paquet
            if (_packets.ContainsKey(_latestPacket))
            {
                // The raised sample leaves the buffer and is disposed, so _packets only holds
                // samples still waiting.
                var p = _packets[_latestPacket];
                _packets.Remove(_latestPacket);
                p.Dispose();
                p = null;
            }
        }

  

    #region Logging

        private void Log(string message)
        {
            DeviceProxy.Log("[AudioTransmitReorganizer]-[" + message + "]");
        }
    #endregion

        #region Dispose Method

        /// <summary>
        /// Empties both buffers but keeps _latestPacket, unlike Clear.
        /// </summary>
        public void Dispose()
        {
            _packets.Clear();
            _outstandingPackets.Clear();
         }

        #endregion 
    }
}
