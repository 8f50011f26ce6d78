@echo off
rem Stand-in for the TCK tools initializer that TckEnv.txt or TckInit names: it sets the tools
rem environment, here the folder of the tools and the folder that holds the tool levels.
set TCK_ROOT=%~dp0
set TCK_LEVELS=%~dp0levels
