/*
 * Builds the settings tab strip from a BaseSettingsList. InitControl makes one SettingsTabItem per
 * tab entity, binds its header, icon, selection and automation id to that entity, and adds it to
 * tabControl. For each tab, InitTabItemContent has CreateTabItemContent pick a control for every
 * content entity, gives it the entity as DataContext and stacks the controls in an ItemsControl
 * that becomes the tab content. Entities with no matching control are logged and left out, and the
 * rest of the tab still builds.
 */
using RoomsHost.UserControls.Base;
using RoomsHost.UserControls.Settings.Entity;
using RoomsHost.Utils.Logger;
using RoomsHost.Views.Bases;
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Data;

namespace RoomsHost.UserControls.Settings.Controls
{
    /// <summary>
    /// 设备面板
    /// </summary>
    public partial class RoomsSettingsPanel : RoomsUserControl
    {
        /// <summary>
        /// 构造
        /// </summary>
        public RoomsSettingsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="baseSettingsList"></param>
        public void InitControl(BaseSettingsList baseSettingsList)
        {
            // Tabs appear in the order of baseSettingsList.Settings; tabControl is never cleared
            // here, so a second call appends a second set of tabs.
            foreach (BaseSettingsTabItemEntity item in baseSettingsList.Settings)
            {
                SettingsTabItem settingsTabItem = new SettingsTabItem();
                settingsTabItem.DataContext = item;
                // The bindings have no Source, so they resolve against the DataContext set above;
                // for example, the entity's Title becomes the tab's HeaderText.
                settingsTabItem.SetBinding(SettingsTabItem.HeaderTextProperty, new Binding("Title"));
                settingsTabItem.SetBinding(SettingsTabItem.IconImageSourceProperty, new Binding("IconImage"));
                settingsTabItem.SetBinding(SettingsTabItem.IsSelectedProperty, new Binding("IsSelected"));
                settingsTabItem.SetBinding(AutomationProperties.AutomationIdProperty, new Binding("AutomationId"));

                InitTabItemContent(item.Items, settingsTabItem);
                tabControl.Items.Add(settingsTabItem);
            }
        }

        /// <summary>
        /// 初始化单个Tab内容
        /// </summary>
        /// <param name="Items"></param>
        /// <param name="settingsTabItem"></param>
        private void InitTabItemContent(List<BaseSettingsTabItemContentEntity> Items, SettingsTabItem settingsTabItem)
        {
            ItemsControl itemsControl = new ItemsControl();
            // Every tab's content area gets the same fixed height of 508, whatever the number of
            // entries.
            itemsControl.Height = 508;

            for (int i = 0; i < Items.Count; i++)
            {
                BaseSettingsTabItemContentEntity entity = Items[i];
                UserControl userControl = CreateTabItemContent(entity);
                // CreateTabItemContent returns null for any type it does not map; such entries are
                // logged with the tab and entity type names and skipped.
                if (userControl == null)
                {
                    Log.Instance.Error($"{KeyWord},CreateTabItemContent Error,SettingsTabItem={settingsTabItem.GetType().Name},TabItemContent={entity.GetType().Name}");
                    continue;
                }

                // Controls such as RoomsSettingsLinkButton read this entity back from DataContext
                // when they are pressed.
                userControl.DataContext = entity;
                // The test uses the list index, not the count of added controls: with three
                // entries, the second and third get a top margin of 24, and if entry 0 is skipped,
                // entry 1 is shown first but still gets that margin.
                if (i != 0)
                {
                    userControl.Margin = new System.Windows.Thickness(0, 24, 0, 0);
                }
                itemsControl.Items.Add(userControl);
            }

            settingsTabItem.Content = itemsControl;
        }

        /// <summary>
        /// 创建单个Tab内容
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private UserControl CreateTabItemContent(BaseSettingsTabItemContentEntity entity)
        {
            var type = entity.Type;
            UserControl content = null;
            // Each content type maps to one control class; a type without a case falls to default
            // and leaves content null.
            switch (type)
            {
                case SettingsTabItemContentType.Toggle:
                    content = new RoomsSettingsToggle();
                    break;
                case SettingsTabItemContentType.ToggleWithDesc:
                    content = new RoomsSettingsToggleWithDesc();
                    break;
                case SettingsTabItemContentType.LinkButton:
                    content = new RoomsSettingsLinkButton();
                    break;
                case SettingsTabItemContentType.AppVersionInfo:
                    content = new RoomsSettingsVersion();
                    break;
                case SettingsTabItemContentType.TouchButton:
                    content = new RoomsSettingsTouchButton();
                    break;
                case SettingsTabItemContentType.BasicDeviceConfig:
                    content = new RoomsSettingsBasicDeviceConfig();
                    break;
                case SettingsTabItemContentType.SpeakerDeviceConfig:
                    content = new RoomsSettingsSpeakerDeviceConfig();
                    break;
                case SettingsTabItemContentType.MicDeviceConfig:
                    content = new RoomsSettingsMicDeviceConfig();
                    break;
                default:
                    break;
            }
            return content;
        }
    }
}
