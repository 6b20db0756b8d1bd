/*
 * Turns DeviceConfiguration records into a WPF tree: one node per device, holding text lines and
 * group nodes for cameras, relays, audio devices and alarms, plus feature and preset subnodes.
 * Errors are caught at each level and either logged or dropped, so one bad entry removes only its
 * own node and the rest of the tree still builds. Each camera node gets a context menu. When an
 * IntegrationContext was supplied, that menu has Start Live and Stop Live items that act on the
 * context's device. When the object was built from XML, there is no context and the menu has only
 * a notice item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using MidaDex.Devices;

namespace DeviceAPITestHarness
{
    internal class TreeViewControl
    {

        /// <summary>
        /// The default source for GetAllDevices and PopulateTreeView.
        /// </summary>
        private List<DeviceConfiguration> _configurations;
        /// <summary>
        /// Stays null when built from XML. It decides whether camera menus get live items, and it
        /// supplies the device the click handlers act on.
        /// </summary>
        private IntegrationContext _context;

        public TreeViewControl(DeviceConfiguration[] config, IntegrationContext context)
        {
            // A null array throws here, because ToList needs a source.
            _configurations = config.ToList();
            _context = context;
        }


        /// <summary>
        /// This constructor leaves _context null, so its camera menus never offer live control.
        /// </summary>
        public TreeViewControl(string configXML)
        {
            DeviceConfiguration dev;
            //Deserialize to List
            using (var stream = new StringReader(configXML))
            {
                var serializer = new XmlSerializer(typeof (DeviceConfiguration[]));
                // Only the first element of the deserialized array is kept; an empty array gives
                // null here.
                dev = ((DeviceConfiguration[]) serializer.Deserialize(stream)).FirstOrDefault();
            }
            _configurations = new List<DeviceConfiguration> { dev };
        }


        public List<TreeViewItem> GetAllDevices(DeviceConfiguration[] configArray = null)
        {
            // A passed array takes the place of the stored list for this call only and does not
            // replace it.
            var _configList = configArray == null ? _configurations : configArray.ToList();

            if (_configList == null) return null;

            var nodes = new List<TreeViewItem>();
            try
            {
                foreach (var item in _configList)
                {
                    var node = GetDevice(item);
                    // GetDevice returns null when it fails, and that device is skipped so the
                    // others are still shown.
                    if (node != null) nodes.Add(node);
                }
                return nodes;
            }
            catch (Exception ex)
            {
                // Any exception here discards the nodes built so far, and the method returns null
                // rather than a partial list.
                Logger.Log(string.Format("Error converting Device Sync result to TreeView: {0}", ex.Message));
            }
            return null;
        }

        public TreeViewItem GetDevice(DeviceConfiguration config)
        {
            try
            {
                // Each group helper returns a placeholder node instead of null when it finds
                // nothing, so every device shows the same structure.
                var nodeDevice = new TreeViewItem
                {
                    Header = SafeToString(config.Name),
                    Items =
                    {
                        string.Format("Host: {0}", SafeToString(config.Host)),
                        string.Format("Port: {0}", SafeToString(config.Port)),
                        string.Format("UserName: {0}", SafeToString(config.Username)),
                        string.Format("Password: {0}", SafeToString(config.Password)),
                        string.Format("ExtraValue: {0}", SafeToString(config.ExtraValue)),
                        GetCameras(config.Cameras),
                        GetRelays(config.Relays),
                        GetAudios(config.Audios),
                        GetAlarms(config.Alarms)
                    },
                    IsExpanded = true
                };
                return nodeDevice;
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error Creating TreeViewItem for Device {0}: {1}", config.Name, ex.Message));
            }            

            return null;
        }

        /// <summary>
        /// A null or empty Cameras array leaves the group with no children. A null array throws in
        /// the foreach and is logged by the outer catch. In both cases the result is the "No
        /// Cameras Found" placeholder.
        /// </summary>
        private TreeViewItem GetCameras(DeviceConfigurationCamera[] Cameras)
        {
            try
            {
                var nodeCameras = new TreeViewItem();
                nodeCameras.Header = "Cameras";

                foreach (var item in Cameras)
                {
                    try
                    {
                        var nodeCamera = new TreeViewItem();
                        nodeCamera.Header = SafeToString(item.Name);

                        // Input1 is an int here, so -1 is shown as "-" through the int overload of
                        // SafeToString.
                        nodeCamera.Items.Add(string.Format("Input 1: {0}", SafeToString(item.Input1)));
                        nodeCamera.Items.Add(string.Format("Extra Value: {0}", SafeToString(item.ExtraValue)));
                        nodeCamera.Items.Add(string.Format("SyncId: {0}", SafeToString(item.SyncIdentifier)));
                        nodeCamera.Items.Add(string.Format("Has PTZ: {0}", item.HasPTZ));

                        // Presets
                        try
                        {
                            // A preset that fails is dropped silently, with no log entry.
                            if (item.Presets != null)
                            {
                                var nodePresets = new TreeViewItem();
                                nodePresets.Header = "Preset";

                                foreach (var preset in item.Presets)
                                {
                                    try
                                    {
                                        var nodePreset = new TreeViewItem();
                                        nodePreset.Header = string.Format("Name: {0}", SafeToString(preset.Name));

                                        // The preset's Position is shown under the label "Input".
                                        nodePreset.Items.Add(string.Format("Input: {0}", SafeToString(preset.Position)));

                                        nodePresets.Items.Add(nodePreset);
                                    }
                                    catch
                                    {
                                    }
                                }
                                // A Preset group with no surviving children is not added.
                                if (nodePresets.Items != null && nodePresets.Items.Count>0) nodeCamera.Items.Add(nodePresets);
                            }
                        }
                        catch
                        {
                        }

                        try
                        {
                            if (item.Features != null)
                            {
                                // The features subnode is added only when at least one feature
                                // converted. Errors, including a null return from
                                // GetDeviceFeatures, are swallowed here.
                                var f = GetDeviceFeatures(item.Features.ToList());
                                if (f.Items != null && f.Items.Count > 0) nodeCamera.Items.Add(f);
                            }
                        }
                        catch
                        {
                        }

                        // The live items depend only on whether a context exists, not on the
                        // camera's own values.
                        SetupCameraContext(ref nodeCamera, item.Input1, item.ExtraValue, _context != null);
                        nodeCameras.Items.Add(nodeCamera);
                    }
                    catch (Exception ex)
                    {
                        // A failed camera is logged and left out, and the loop moves on to the
                        // next one.
                        Logger.Log(string.Format("Error adding Camera to Sync TreeView: {0}", ex.Message));
                    }
                }

                if (nodeCameras.Items.Count > 0)
                {
                    nodeCameras.IsExpanded = true;
                    return nodeCameras;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error Getting Cameras for Sync TreeView: {0}", ex.Message));
            }
            // Reached both when no camera converted and after an outer exception.
            return new TreeViewItem { Header = "No Cameras Found" };
        }

        /// <summary>
        /// Follows the same pattern as GetCameras, adding Input2 and Type; relays get no context
        /// menu.
        /// </summary>
        private TreeViewItem GetRelays(DeviceConfigurationRelay[] Relays)
        {
            try
            {
                var nodeRelays = new TreeViewItem();
                nodeRelays.Header = "Relays";

                foreach (var item in Relays)
                {
                    try
                    {
                        var nodeRelay = new TreeViewItem();
                        nodeRelay.Header = SafeToString(item.Name);

                        nodeRelay.Items.Add(string.Format("Input 1: {0}", SafeToString(item.Input1)));
                        nodeRelay.Items.Add(string.Format("Input 2: {0}", SafeToString(item.Input2)));
                        nodeRelay.Items.Add(string.Format("Extra Value: {0}", SafeToString(item.ExtraValue)));
                        nodeRelay.Items.Add(string.Format("SyncId: {0}", SafeToString(item.SyncIdentifier)));
                        nodeRelay.Items.Add(string.Format("Type: {0}", SafeToString(item.Type)));

                        try
                        {
                            if (item.Features != null)
                            {
                                var f = GetDeviceFeatures(item.Features.ToList());
                                if (f.Items != null && f.Items.Count > 0) nodeRelay.Items.Add(f);
                            }
                        }
                        catch
                        {
                        }
                        nodeRelays.Items.Add(nodeRelay);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(string.Format("Error Adding Relay {0} to TreeView: {1}", nodeRelays.Name, ex.Message));
                    }
                }
                // The group is returned only when at least one relay converted; otherwise the
                // placeholder below is used.
                if (nodeRelays.Items.Count > 0)
                {
                    nodeRelays.IsExpanded = true;
                    return nodeRelays;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error Getting Relays for Sync TreeView: {0}", ex.Message));
            }
            return new TreeViewItem { Header = "No Relays Found" };
        }

        /// <summary>
        /// Follows the same pattern as GetCameras, without presets or a context menu.
        /// </summary>
        private TreeViewItem GetAudios(DeviceConfigurationAudio[] Audios)
        {
            try
            {
                var nodeAudioDevices = new TreeViewItem();
                nodeAudioDevices.Header = "Audio Devices";

                foreach (var item in Audios)
                {
                    try
                    {
                        var nodeAudio = new TreeViewItem();
                        nodeAudio.Header = SafeToString(item.Name);

                        nodeAudio.Items.Add(string.Format("Input 1: {0}", SafeToString(item.Input1)));
                        nodeAudio.Items.Add(string.Format("Extra Value: {0}", SafeToString(item.ExtraValue)));
                        nodeAudio.Items.Add(string.Format("SyncId: {0}", SafeToString(item.SyncIdentifier)));

                        try
                        {
                            if (item.Features != null)
                            {
                                var f = GetDeviceFeatures(item.Features.ToList());
                                if (f.Items != null && f.Items.Count > 0) nodeAudio.Items.Add(f);
                            }
                        }
                        catch
                        {
                        }
                        nodeAudioDevices.Items.Add(nodeAudio);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(string.Format("Error Adding Audio Device {0} to TreeView: {1}", nodeAudioDevices.Name, ex.Message));
                    }
                }
                if (nodeAudioDevices.Items.Count > 0)
                {
                    nodeAudioDevices.IsExpanded = true;
                    return nodeAudioDevices;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error Getting Audio Devices for Sync TreeView: {0}", ex.Message));
            }
            return new TreeViewItem { Header = "No Audio Devices Found" };
        }

        /// <summary>
        /// Follows the same pattern as GetCameras; the header comes from Title rather than Name.
        /// </summary>
        private TreeViewItem GetAlarms(DeviceConfigurationAlarm[] Alarms)
        {
            try
            {
                var nodeAlarms = new TreeViewItem();
                nodeAlarms.Header = "Alarms";
                
                foreach (var item in Alarms)
                {
                    try
                    {
                        var nodeAlarm = new TreeViewItem();
                        nodeAlarm.Header = SafeToString(item.Title);

                        nodeAlarm.Items.Add(string.Format("Input 1: {0}", SafeToString(item.Input1)));
                        nodeAlarm.Items.Add(string.Format("Input 2: {0}", SafeToString(item.Input2)));
                        nodeAlarm.Items.Add(string.Format("Extra Value: {0}", SafeToString(item.ExtraValue)));
                        nodeAlarm.Items.Add(string.Format("SyncId: {0}", SafeToString(item.SyncIdentifier)));
                        nodeAlarm.Items.Add(string.Format("Linked Camera: {0}", SafeToString(item.LinkedCameraInput)));
                        nodeAlarm.Items.Add(string.Format("High Priority: {0}", item.HighPriority));
                        // A fail value of 0 turns an EventType of 0 into "-", which the next line
                        // shows as "UNDEFINED". For example, 0 gives "UNDEFINED" and 5 gives "5".
                        var eventtype = SafeToString(item.EventType,0);
                        nodeAlarm.Items.Add(string.Format("Event Type: {0}", eventtype == "-" ? "UNDEFINED" : eventtype));
                        nodeAlarms.Items.Add(nodeAlarm);
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(string.Format("Error Adding Alarm {0} to TreeView: {1}", nodeAlarms.Name, ex.Message));
                    }
                }
                if (nodeAlarms.Items.Count > 0)
                {
                    nodeAlarms.IsExpanded = true;
                    return nodeAlarms;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(string.Format("Error Getting Alarms for Sync TreeView: {0}", ex.Message));
            }
            return new TreeViewItem { Header = "No Alarms Found" };
        }

        /// <summary>
        /// Builds a "Name:" node with a "Value:" child for each feature. It returns null only if
        /// creating the group node throws, and callers guard their use of it with try blocks.
        /// </summary>
        private TreeViewItem GetDeviceFeatures(List<DeviceFeature> Features)
        {
            try
            {
                var nodeFeatures = new TreeViewItem
                {
                    Header = "Device Features"
                };

                foreach (var item in Features)
                {
                    try
                    {
                        var nodeFeature = new TreeViewItem
                        {
                            Header = string.Format("Name: {0}", SafeToString(item.Name))
                        };
                        nodeFeature.Items.Add(string.Format("Value: {0}", SafeToString(item.Value)));
                        // A feature that throws is skipped without logging.
                        nodeFeatures.Items.Add(nodeFeature);
                    }
                    catch
                    {
                    }
                }
                return nodeFeatures;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// The thrown exception is used as a jump: when ValidInput is false, the catch adds a
        /// notice item with no click handler. Start Live stores the camera's ExtraValue in Tag and
        /// the input number as text in Uid, and liveItem_Click reads both back.
        /// </summary>
        private void SetupCameraContext(ref TreeViewItem treeNode, int input1, string extraValue, bool ValidInput = false)
        {
            ContextMenu cMenu = new ContextMenu();

            try
            {
                if (!ValidInput) throw new Exception();
                // For example, input1 3 and extraValue "A" give Uid "3" and Tag "A".
                var liveItem = new MenuItem { Header = "Start Live", Tag = extraValue, Uid = input1.ToString() };
                liveItem.Click += liveItem_Click;

                cMenu.Items.Add(liveItem);

                var stopItem = new MenuItem { Header = "Stop Live" };
                stopItem.Click += stopItem_Click;

                cMenu.Items.Add(stopItem);
            }
            catch
            {
                cMenu.Items.Add(new MenuItem() {Header = "Live from GetConfig not supported"});
            }

            // Replaces any menu the node already had.
            treeNode.ContextMenu = cMenu;
        }

        private void stopItem_Click(object sender, RoutedEventArgs e)
        {
            var item = (MenuItem)e.Source;

            Logger.Log("GetConfig call to Stop Live");
            if (_context != null)
            {
                // The device is created on first use. If CreateDevice leaves Device null, the
                // click does nothing further.
                if (_context.Device == null) _context.CreateDevice();

                if (_context.Device != null)
                {
                    try
                    {
                        // Only devices implementing ICamera are stopped; no camera number is
                        // selected first.
                        var cameraDevice = _context.Device as ICamera;
                        if (cameraDevice != null)
                        {
                            try { cameraDevice.CameraStop(); Logger.Log("Live camera stopped"); }
                            catch (Exception ex) { Logger.Log(ex); }
                        }
                    }
                    catch { }
                }
            }

        }
        /// <summary>
        /// The order matters: the camera number and extra value are set on the device before
        /// CameraStartLive is called, so live starts on the camera that was clicked. Each step has
        /// its own try, so a failed setter does not stop the later steps.
        /// </summary>
        private void liveItem_Click(object sender, RoutedEventArgs e)
        {
            var item = (MenuItem)e.Source;

            Logger.Log("GetConfig call to Start Live");

            if (_context != null)
            {
                if (_context.Device == null) _context.CreateDevice();

                if (_context.Device != null)
                {
                    try
                    {
                        var multiChannel = _context.Device as ICameraMultipleNumbers;
                        if (multiChannel != null)
                        {
                            // The Uid text written in SetupCameraContext is converted back with
                            // ToInt_SV.
                            multiChannel.CameraNumber = item.Uid.ToInt_SV();
                            Logger.Log("Camera Number set to " + item.Uid);
                        }
                    }
                    catch { }

                    try
                    {
                        var multiChannel = _context.Device as ICameraMultipleNumbersExtraValue;
                        if (multiChannel != null)
                        {
                            // A null extra value leaves Tag null. ToString then throws, which is
                            // swallowed, and the device keeps its previous extra value.
                            multiChannel.CameraExtraValue = item.Tag.ToString();
                            Logger.Log("Camera ExtraValue set to " + item.Tag);
                        }
                    }
                    catch { }

                    try
                    {
                        // Call live
                        var cameraDevice = _context.Device as ICamera;
                        if (cameraDevice != null)
                        {
                            // Failures from the device call itself are logged with the exception;
                            // failures of the surrounding cast are swallowed.
                            try { cameraDevice.CameraStartLive(); Logger.Log("Live camera started"); }
                            catch (Exception ex) { Logger.Log(ex); }
                        }
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// A really basic method to populate a TreeView with configuration info.
        /// </summary>
        /// <param name="treeView">Tree View to populate</param>
        public void PopulateTreeView(ref TreeView treeView, bool clearOutItems = true)
        {
            // The TreeView is taken by ref, but only its Items collection is changed. With
            // clearOutItems false, the new devices are appended after existing items.
            try
            {
                if (clearOutItems) treeView.Items.Clear();

                if (_configurations != null)
                {

                    // If GetAllDevices returns null, the foreach throws, and the catch below logs
                    // a wrapped exception.
                    var nodes = GetAllDevices();
                    foreach (var item in nodes)
                    {
                        treeView.Items.Add(item);
                        // A one-space string item after each device acts as a blank separator row.
                        treeView.Items.Add(" ");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(new Exception("Error Creating TreeView to display DeviceConfiguration", ex));
            }
        }

        /// <summary>
        /// Null or empty input gives "-"; any other string is returned unchanged.
        /// </summary>
        private string SafeToString(string item)
        {
            try
            {
                if (item != null && !string.IsNullOrEmpty(item.ToString()))
                    return item.ToString();
            }
            catch
            {
            }
            return "-";
        }
        /// <summary>
        /// Returns "-" when the value equals failValue. With the default, -1 gives "-" and 8000
        /// gives "8000".
        /// </summary>
        private string SafeToString(int item, int failValue=-1)
        {
            try
            {
                if (item != failValue)
                    return item.ToString();
            }
            catch
            {
            }
            return "-";
        }
    }
}
