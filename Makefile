MCS = mcs -nologo -t:library -r:System.Data

all: src/bin/SysRegister.dll src/bin/SqlServerStub.dll

src/bin/SysRegister.dll: src/*.cs src/sysBaseDAL/common/*.cs
	mkdir -p src/bin
	$(MCS) -out:$@ -r:System.Web -r:System.Configuration -r:System.Xml $^

src/bin/SqlServerStub.dll: stubs/*.cs
	mkdir -p src/bin
	$(MCS) -out:$@ -r:Mono.Data.Sqlite $^

test: all
	test/run

.PHONY: all test
